/*
 * Converts rural property aggregates to DTOs and back, along with the list of third parties on
 * each property. ProjectedAsDto lets EntityProjection copy the base entity fields, then sets the
 * property's own fields, its address and its third-party collection. Morfar goes the other way
 * through fluent factories and takes the company reference as a separate argument instead of
 * reading it from the DTO. Both directions use null-object types: a null aggregate becomes a
 * ...DtoNull instance, and a ...DtoNull instance becomes null.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.PropriedadesRurais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.PropriedadesRurais
{
    public static class PropriedadeRuralProjection
    {
        [ExcludeFromCodeCoverage]
        public static PropriedadeRuralDto ProjectedAsDto(this Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais.PropriedadeRural propriedadeRural)
        {
            // A null aggregate yields a PropriedadeRuralDtoNull rather than null, so callers and
            // Morfar can recognise the missing value by its type.
            if (HelperObject.IsNull(propriedadeRural))
                return new PropriedadeRuralDtoNull();

            // EntityProjection receives a fresh DTO plus the aggregate, and its result is cast
            // back, so the fields set below are written on top of whatever it copied.
            var propriedadeRuralDto = (PropriedadeRuralDto)EntityProjection.ProjectedAsDto(new PropriedadeRuralDto(), propriedadeRural);
            // Every text field goes through ToStringEmptyWhenNull and then
            // RemoverCaracteresNaoImprimiveis, in that order, before it reaches the DTO.
            propriedadeRuralDto.Codigo = propriedadeRural.Codigo.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis();
            propriedadeRuralDto.Cafir = propriedadeRural.Cafir.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis();
            propriedadeRuralDto.Caepf = propriedadeRural.Caepf.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis();
            propriedadeRuralDto.InscricaoEstadual = propriedadeRural.InscricaoEstadual.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis();
            propriedadeRuralDto.Nome = propriedadeRural.Nome.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis();
            propriedadeRuralDto.Endereco = propriedadeRural.Endereco.ProjectedAsDto();
            propriedadeRuralDto.TipoExploracao = propriedadeRural.TipoExploracao;
            propriedadeRuralDto.Participacao = propriedadeRural.Participacao;
            // Uses TerceiroProjection below, which returns an empty sequence, never null, for a
            // null or empty list.
            propriedadeRuralDto.Terceiros = propriedadeRural.Terceiros.ProjectedAsCollectionDto();

            return propriedadeRuralDto;
        }

        [ExcludeFromCodeCoverage]
        public static IEnumerable<PropriedadeRuralDto> ProjectedAsCollectionDto(this IEnumerable<Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais.PropriedadeRural> propriedadesRurais)
        {
            var propriedadesRuraisLista = propriedadesRurais.ToListEmptyWhenNull();
            // Select is deferred, so each item is projected only when the result is enumerated,
            // and again on every enumeration. The empty branch returns a List of the null-object
            // subtype, which IEnumerable covariance accepts as IEnumerable<PropriedadeRuralDto>.
            return
                propriedadesRuraisLista.Any() ? propriedadesRuraisLista.Select(propriedadeRural => ProjectedAsDto(propriedadeRural))
                                                       : new List<PropriedadeRuralDtoNull>();
        }

        [ExcludeFromCodeCoverage]
        public static Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais.PropriedadeRural Morfar(this PropriedadeRuralDto propriedadeRuralDto, string empresaReferencia)
        {
            // A PropriedadeRuralDtoNull maps back to null, mirroring ProjectedAsDto.
            if (propriedadeRuralDto.Is<PropriedadeRuralDtoNull>())
                return null;

            return
                FluentFactory<PropriedadeRuralFactory>
                    .Init()
                        .SetarId(propriedadeRuralDto.Id)
                        .SetarVersao(propriedadeRuralDto.Versao)
                        .SetarAtivo(propriedadeRuralDto.Ativo)
                        .SetarEmpresaReferencia(empresaReferencia)
                        .SetarCodigo(propriedadeRuralDto.Codigo)
                        .SetarCafir(propriedadeRuralDto.Cafir)
                        .SetarCaepf(propriedadeRuralDto.Caepf)
                        .SetarInscricaoEstadual(propriedadeRuralDto.InscricaoEstadual)
                        .SetarNome(propriedadeRuralDto.Nome)
                        .SetarEndereco(propriedadeRuralDto.Endereco.Morfar(false))
                        .SetarTipoExploracao(propriedadeRuralDto.TipoExploracao)
                        .SetarParticipacao(propriedadeRuralDto.Participacao)
                        .AdicionarTerceiros(propriedadeRuralDto.Terceiros.MorfarCollection())
                    .Criar();
        }
    }

    public static class TerceiroProjection
    {
        [ExcludeFromCodeCoverage]
        public static TerceiroDto ProjectedAsDto(this Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais.Terceiro terceiro)
        {
            if (!HelperObject.IsNull(terceiro))
            {
                return new TerceiroDto
                {
                    TipoContraparte = terceiro.TipoContraparte,
                    Documento = terceiro.Documento.ToStringEmptyWhenNull(),
                    Nome = terceiro.Nome.ToStringEmptyWhenNull(),
                    Participacao = terceiro.Participacao
                };
            }

            return new TerceiroDtoNull();
        }

        [ExcludeFromCodeCoverage]
        public static IEnumerable<TerceiroDto> ProjectedAsCollectionDto(this IEnumerable<Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais.Terceiro> terceiros)
        {
            var terceirosLista = terceiros.ToListEmptyWhenNull();

            // ToList makes this result eager, so the third parties are projected once, at the
            // moment the property itself is projected.
            return
                terceirosLista.Any() ? terceirosLista.Select(ProjectedAsDto).ToList() : Enumerable.Empty<TerceiroDto>();
        }

        public static Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais.Terceiro Morfar(this TerceiroDto terceiroDto)
        {
            // A TerceiroDtoNull returns null. Any other DTO is rebuilt with Documento and Nome
            // passed through IsEmptyUseNull on the way into the factory.
            if (!terceiroDto.Is<TerceiroDtoNull>())
                return
                    FluentFactory<TerceiroFactory>
                        .Init()
                            .SetarTipoContraparte(terceiroDto.TipoContraparte)
                            .SetarDocumento(terceiroDto.Documento.IsEmptyUseNull())
                            .SetarNome(terceiroDto.Nome.IsEmptyUseNull())
                            .SetarParticipacao(terceiroDto.Participacao)
                        .Criar();

            return null;
        }

        public static IEnumerable<Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais.Terceiro> MorfarCollection(this IEnumerable<TerceiroDto> terceirosDto)
        {
            var terceirosDtoLista = terceirosDto.ToListEmptyWhenNull();
            // As with the property collection, Select(Morfar) is deferred, so the factories run
            // only when the sequence is enumerated.
            return
                terceirosDtoLista.Any() ? terceirosDtoLista.Select(Morfar)
                                        : Enumerable.Empty<Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais.Terceiro>();
        }
    }
}
