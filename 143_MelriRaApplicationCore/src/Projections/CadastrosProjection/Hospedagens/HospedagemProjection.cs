/*
 * Converts Hospedagem entities to a full DTO and to a lighter mobile DTO, and converts the full
 * DTO back into an entity through a fluent factory. Null entities become null-object DTOs
 * (HospedagemDtoNull, HospedagemMobileDtoNull) rather than null, and Morfar turns a
 * HospedagemDtoNull back into null, so a missing entity stays missing across the round trip.
 * Nested values such as Hospedes, ValoresDiaria, Historicos and SituacaoQuarto are handed to their
 * own projection methods. Both entity-to-DTO paths finish by passing the built DTO and the entity
 * to a further ProjectedAsDto overload.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Hospedagens
{
    public static class HospedagemProjection
    {
        /// <summary>
        /// Copies each entity field into a new HospedagemDto. Some fields are renamed on the way:
        /// SituacaoQuarto feeds SituacaoHospedagem, Historicos feeds HistoricoHospedagem,
        /// ItensConsumidosQuarto feeds ItensConsumidosNoQuarto, and Itens feeds Servicos.
        /// </summary>
        public static HospedagemDto ProjectedAsDto(this Hospedagem hospedagem)
        {
            // A null entity yields HospedagemDtoNull instead of null, so callers and the
            // collection method can use the result without their own null test. Morfar relies on
            // this type to produce null again.
            if (hospedagem.IsNull())
            {
                return new HospedagemDtoNull();
            }

            // After the initializer, the DTO and the source entity go to another ProjectedAsDto
            // overload, and its result is cast back to HospedagemDto. The cast throws
            // InvalidCastException if that call returns an object that is not a HospedagemDto.
            return (HospedagemDto) new HospedagemDto
                                   {
                                       // Strings such as PlacaVeiculo, DavOsReferencia, Usuario,
                                       // IdReservaHunit and MotivoManutencao go through
                                       // ToStringOrEmpty or ToStringEmptyWhenNull. Quarto,
                                       // Observacao, the dates, the meal flags and the counts are
                                       // copied as they are.
                                       NumeroSequenciaNumeracao = hospedagem.NumeroSequenciaNumeracao,
                                       Hospedes = hospedagem.Hospedes.ProjectedAsCollectionDto(),
                                       Quarto = hospedagem.Quarto,
                                       DataInicialHospedagem = hospedagem.DataInicialHospedagem,
                                       DataFinalHospedagem = hospedagem.DataFinalHospedagem,
                                       PrevisaoCheckIn = hospedagem.PrevisaoCheckIn,
                                       PrevisaoCheckOut = hospedagem.PrevisaoCheckOut,
                                       ValoresDiaria = hospedagem.ValoresDiaria.ProjectedAsCollectionDto(),
                                       Observacao = hospedagem.Observacao,
                                       PlacaVeiculo = hospedagem.PlacaVeiculo.ToStringOrEmpty(),
                                       SituacaoHospedagem = hospedagem.SituacaoQuarto.ProjectedAsDto(),
                                       DavOsGerado = hospedagem.DavOsGerado,
                                       DavOsReferencia = hospedagem.DavOsReferencia.ToStringEmptyWhenNull(),
                                       Usuario = hospedagem.Usuario.ToStringEmptyWhenNull(),
                                       Cafe = hospedagem.Cafe,
                                       Almoco = hospedagem.Almoco,
                                       Janta = hospedagem.Janta,
                                       MotivoViagem = hospedagem.MotivoViagem.ProjectedAsDto(),
                                       MeioTransporte = hospedagem.MeioTransporte.ProjectedAsDto(),
                                       HistoricoHospedagem = hospedagem.Historicos.ProjectedAsCollectionDto(),
                                       IdReservaHunit = hospedagem.IdReservaHunit.ToStringEmptyWhenNull(),
                                       IdQuartoHunit = hospedagem.IdQuartoHunit.ToStringEmptyWhenNull(),
                                       AgrupamentoReferencia = hospedagem.AgrupamentoReferencia,
                                       Adultos = hospedagem.Adultos,
                                       Criancas = hospedagem.Criancas,
                                       TotalPrePagamento = hospedagem.TotalPrePagamento,
                                       QuantidadeHospedes = hospedagem.QuantidadeHospedes,
                                       MotivoManutencao = hospedagem.MotivoManutencao.ToStringEmptyWhenNull(),
                                       ItensConsumidosNoQuarto = hospedagem.ItensConsumidosQuarto.ProjectedAsCollectionDto(),
                                       TotalDescontoJaAplicado = hospedagem.TotalDescontoJaAplicado,
                                       Servicos = hospedagem.Itens.ProjectedAsCollectionDto(),
                                   }.ProjectedAsDto(hospedagem);
        }

        /// <summary>
        /// Lazy like the other collection projections: ProjectedAsDto runs per element only when
        /// the result is enumerated. A null element becomes a null-object DTO; for example, [h1,
        /// null] gives [DTO of h1, HospedagemDtoNull].
        /// </summary>
        public static IEnumerable<HospedagemDto> ProjectedAsCollectionDto(this IEnumerable<Hospedagem> hospedagem)
        {
            var list = hospedagem.ToListEmptyWhenNull();

            // An empty list returns Enumerable.Empty rather than a Select over nothing.
            return list.Any()
                       ? list.Select(ProjectedAsDto)
                       : Enumerable.Empty<HospedagemDto>();
        }

        /// <summary>
        /// Rebuilds a Hospedagem from a DTO through FluentFactory&lt;HospedagemFactory&gt;. Init
        /// starts the chain, the Setar and Adicionar calls pass the values in, and Criar produces
        /// the entity, so any new field needs its call placed before Criar. The empresaReferencia
        /// value comes from the caller, not from the DTO.
        /// </summary>
        public static Hospedagem Morfar(this HospedagemDto hospedagemDto, string empresaReferencia)
        {
            // Only a HospedagemDtoNull skips the build; it leads to the null return below.
            if(!hospedagemDto.Is<HospedagemDtoNull>())
            {
                // Nested values are converted back with their own Morfar or MorfarCollection
                // methods, and SituacaoHospedagem keeps only what its Codigo resolves to. Only the
                // Id of Servico is read, so a null Servico raises NullReferenceException here. The
                // Servicos list that ProjectedAsDto fills is not read. ItensConsumidosNoQuarto is
                // converted and then passed through ToListEmptyWhenNull before it reaches the
                // factory.
                return FluentFactory<HospedagemFactory>.Init()
                                                       .SetarId(hospedagemDto.Id)
                                                       .SetarAtivo(hospedagemDto.Ativo)
                                                       .SetarVersao(hospedagemDto.Versao)
                                                       .SetarEmpresaReferencia(empresaReferencia)
                                                       .SetarNumeroSequenciaNumeracao(hospedagemDto.NumeroSequenciaNumeracao)
                                                       .SetarHospedes(hospedagemDto.Hospedes.MorfarCollection())
                                                       .SetarQuarto(hospedagemDto.Quarto)
                                                       .SetarDataInicialHospedagem(hospedagemDto.DataInicialHospedagem)
                                                       .SetarDataFinalHospedagem(hospedagemDto.DataFinalHospedagem)
                                                       .SetarPrevisaoCheckIn(hospedagemDto.PrevisaoCheckIn)
                                                       .SetarPrevisaoCheckOut(hospedagemDto.PrevisaoCheckOut)
                                                       .SetarValorDiaria(hospedagemDto.ValoresDiaria.MorfarCollection())
                                                       .SetarObservacao(hospedagemDto.Observacao)
                                                       .SetarPlacaVeiculo(hospedagemDto.PlacaVeiculo)
                                                       .SetarStatusHospedagem(hospedagemDto.SituacaoHospedagem.Morfar())
                                                       .SetarDavOsGerado(hospedagemDto.DavOsGerado)
                                                       .SetarDavOsReferencia(hospedagemDto.DavOsReferencia.ToStringEmptyWhenNull())
                                                       .SetarUsuario(hospedagemDto.Usuario)
                                                       .SetarCafe(hospedagemDto.Cafe).SetarAlmoco(hospedagemDto.Almoco).SetarJanta(hospedagemDto.Janta)
                                                       .SetarMotivoViagem(hospedagemDto.MotivoViagem.Morfar())
                                                       .SetarMeioTransporte(hospedagemDto.MeioTransporte.Morfar())
                                                       .SetarServicoReferencia(hospedagemDto.Servico.Id)
                                                       .AdicionarHistoricos(hospedagemDto.HistoricoHospedagem.MorfarCollection())
                                                       .SetarIdReservaHunit(hospedagemDto.IdReservaHunit)
                                                       .SetarIdQuartoHunit(hospedagemDto.IdQuartoHunit)
                                                       .SetarAgrupamentoReferencia(hospedagemDto.AgrupamentoReferencia)
                                                       .SetarAdultos(hospedagemDto.Adultos)
                                                       .SetarCriancas(hospedagemDto.Criancas)
                                                       .SetarTotalPrePagamento(hospedagemDto.TotalPrePagamento)
                                                       .SetarQuantidadeHospedes(hospedagemDto.QuantidadeHospedes)
                                                       .SetarTotalDescontoJaAplicado(hospedagemDto.TotalDescontoJaAplicado)
                                                       .SetarMotivoManutencao(hospedagemDto.MotivoManutencao)
                                                       .SetarItensConsumidosQuarto(hospedagemDto.ItensConsumidosNoQuarto
                                                                                                .MorfarCollection()
                                                                                                .ToListEmptyWhenNull())
                                                       .Criar();
            }

            // The null-object DTO maps back to a null entity, so callers have to check the result
            // before using it.
            return null;
        }

        /// <summary>
        /// Builds the smaller HospedagemMobileDto, carrying the Id as text in HospedagemReferencia.
        /// AgrupamentoReferencia is converted to a string here, while the full DTO copies it as it
        /// is. A null entity gives HospedagemMobileDtoNull.
        /// </summary>
        public static HospedagemMobileDto ProjectedAsMobileDto(this Hospedagem hospedagem)
        {
            if (hospedagem.IsNull())
            {
                return new HospedagemMobileDtoNull();
            }

            // As in ProjectedAsDto, the built DTO and the entity go to a further ProjectedAsDto
            // overload, and the result is cast back, here to HospedagemMobileDto.
            return (HospedagemMobileDto) new HospedagemMobileDto
                                         {
                                             HospedagemReferencia = hospedagem.Id.ToString(),
                                             AgrupamentoDescricao = hospedagem.AgrupamentoDescricao.ToStringEmptyWhenNull(),
                                             AgrupamentoReferencia = hospedagem.AgrupamentoReferencia.ToStringEmptyWhenNull(),
                                             Quarto = hospedagem.Quarto,
                                             SituacaoHospedagem = hospedagem.SituacaoQuarto.ProjectedAsDto(),
                                             HistoricoHospedagem = hospedagem.Historicos.ProjectedAsCollectionDto(),
                                             DataInicial = hospedagem.DataInicialHospedagem,
                                             DataFinal = hospedagem.DataFinalHospedagem,
                                             ProdutosConsumidosQuarto = hospedagem.ItensConsumidosQuarto.ProjectedAsCollectionDto(),
                                             MotivoManutencao = hospedagem.MotivoManutencao.ToStringEmptyWhenNull()
                                         }.ProjectedAsDto(hospedagem);
        }

        /// <summary>
        /// Mobile counterpart of ProjectedAsCollectionDto, with the same lazy Select and empty-case
        /// handling. Null elements become HospedagemMobileDtoNull.
        /// </summary>
        public static IEnumerable<HospedagemMobileDto> ProjectedAsCollectionMobileDto(
            this IEnumerable<Hospedagem> hospedagem)
        {
            var list = hospedagem.ToListEmptyWhenNull();

            return list.Any()
                       ? list.Select(ProjectedAsMobileDto)
                       : Enumerable.Empty<HospedagemMobileDto>();
        }
    }
}
