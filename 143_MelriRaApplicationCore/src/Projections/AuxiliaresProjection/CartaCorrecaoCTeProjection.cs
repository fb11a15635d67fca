/*
 * Maps CT-e correction letters (CartaCorrecaoCTe) and their individual corrections between domain
 * entities and DTOs, in both directions. Entity-to-DTO methods turn a null entity into a
 * null-object DTO and null text into empty strings. Collection methods turn null or empty input
 * into an empty sequence. The DTO-to-entity path builds corrections through the CorrecaoCTe fluent
 * builder and the letter through CartaCorrecaoCTeFactory, taking the company data from the given
 * Emitente.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CartasCorrecao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class CartaCorrecaoCTeProjection
    {
        public static CartaCorrecaoCTeDto ProjectedAsDto(this CartaCorrecaoCTe cartaCorrecao)
        {
            // A null entity gives a CartaCorrecaoCTeDtoNull, so callers can inspect the result
            // without checking for null first.
            if (cartaCorrecao.IsNull())
            {
                return new CartaCorrecaoCTeDtoNull();
            }

            // Efetivado is true only for SituacaoCartaCorrecao.Processado. Motivo and DataHora
            // come from the current Historico, while Historicos carries the full list.
            var cartaCorrecaoDto = new CartaCorrecaoCTeDto()
            {
                Sequencia = cartaCorrecao.Sequencia,
                Situacao = cartaCorrecao.Situacao.RetornarDescricao(),
                CTeReferencia = cartaCorrecao.CTeReferencia.ToStringOrEmpty(),
                Motivo = cartaCorrecao.Historico.Motivo.ToStringEmptyWhenNull(),
                DataHora = cartaCorrecao.Historico.DataHora,
                Efetivado = cartaCorrecao.Situacao == SituacaoCartaCorrecao.Processado,
                Historicos = cartaCorrecao.Historicos.ProjectedAsCollectionDto(),
                Correcoes = cartaCorrecao.Correcoes.ProjectedAsCollectionDto(),
                IsCteOs = cartaCorrecao.IsCteOs
            };

            // CodigoStatus and Protocolo are filled only when the current history entry is a
            // HistoricoCartaCorrecaoProcessada. For any other entry they keep the DTO's defaults.
            cartaCorrecao.Historico.ToDo<HistoricoCartaCorrecaoProcessada>(x =>
            {
                cartaCorrecaoDto.CodigoStatus = x.CodigoStatus;
                cartaCorrecaoDto.Protocolo = x.Protocolo.ToStringEmptyWhenNull();
            });

            // The extra ProjectedAsDto overload takes the entity. Its return value is cast back,
            // so it must hand back this same CartaCorrecaoCTeDto type.
            return (CartaCorrecaoCTeDto)cartaCorrecaoDto.ProjectedAsDto(cartaCorrecao);
        }

        public static IEnumerable<CartaCorrecaoCTeDto> ProjectedAsCollectionDto(this IEnumerable<CartaCorrecaoCTe> cartasCorrecao)
        {
            // Null input becomes an empty list. The Select below is deferred, so each letter is
            // projected only when the result is enumerated.
            var cartasCorrecaoDto = cartasCorrecao.ToListEmptyWhenNull();

            if (cartasCorrecaoDto.Any())
            {
                return cartasCorrecaoDto.Select(ProjectedAsDto);
            }

            // An empty sequence typed to the null-object DTO is still a valid
            // IEnumerable<CartaCorrecaoCTeDto>, because IEnumerable is covariant.
            return Enumerable.Empty<CartaCorrecaoCTeDtoNull>();
        }

        public static IEnumerable<CorrecaoCTeDto> ProjectedAsCollectionDto(this IEnumerable<CorrecaoCTe> correcoesCte)
        {
            var correcoesDto = correcoesCte.ToListEmptyWhenNull();

            if (correcoesDto.Any())
            {
                return correcoesDto.Select(ProjectedAsDto);
            }

            return Enumerable.Empty<CorrecaoCTeDto>();
        }

        public static CorrecaoCTeDto ProjectedAsDto(this CorrecaoCTe correcaoCTe)
        {
            // Null group, field and value text become empty strings. NroItemAlterado is copied as
            // is.
            return new CorrecaoCTeDto
            {
                GrupoAlterado = correcaoCTe.GrupoAlterado.ToStringEmptyWhenNull(),
                CampoAlterado = correcaoCTe.CampoAlterado.ToStringEmptyWhenNull(),
                ValorAlterado = correcaoCTe.ValorAlterado.ToStringEmptyWhenNull(),
                NroItemAlterado = correcaoCTe.NroItemAlterado
            };
        }

        public static IEnumerable<CorrecaoCTe> MorfarCollection(this IEnumerable<CorrecaoCTeDto> correcoes)
        {
            var correcoesDto = correcoes.ToListEmptyWhenNull();

            // A null or empty DTO list gives an empty entity sequence, so AdicionarCorrecoes below
            // always receives a sequence.
            if (!correcoesDto.Any())
            {
                return Enumerable.Empty<CorrecaoCTe>();
            }
            return correcoesDto.Select(Morfar);
        }

        public static CorrecaoCTe Morfar(this CorrecaoCTeDto correcaoCTeDto)
        {
            return CorrecaoCTe.Criar()
                .ComGrupoAlterado(correcaoCTeDto.GrupoAlterado)
                .ComCampoAlterado(correcaoCTeDto.CampoAlterado)
                .ComValorAlterado(correcaoCTeDto.ValorAlterado)
                .ComNumeroItemAlterador(correcaoCTeDto.NroItemAlterado);
        }

        /// <summary>
        /// The CNPJ and the state's IBGE code come from the company's main national address. The
        /// CT-e access key and user name come from the caller, and the rest comes from the DTO.
        /// </summary>
        public static CartaCorrecaoCTe Morfar(this CartaCorrecaoCTeDto cartaCorrecaoDto, string nomeUsuario, Emitente empresa, string chaveAcessoCte)
        {
            if (cartaCorrecaoDto.Is<CartaCorrecaoCTeDtoNull>().IsFalse())
            {
                return CartaCorrecaoCTeFactory.Init()
                     .SetarCnpj(empresa.Cnpj)
                     .SetarCodigoIbgeUf(empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)
                     .SetarSequencia(cartaCorrecaoDto.Sequencia)
                     .SetarCTeReferencia(cartaCorrecaoDto.CTeReferencia)
                     .SetarNomeUsuario(nomeUsuario)
                     .SetarChaveAcessoCTe(chaveAcessoCte)
                     .SetarAtivo(cartaCorrecaoDto.Ativo)
                     .SetarVersao(cartaCorrecaoDto.Versao)
                     .SetarId(cartaCorrecaoDto.Id)
                     .AdicionarCorrecoes(cartaCorrecaoDto.Correcoes.MorfarCollection())
                     .SetarIsCteOs(cartaCorrecaoDto.IsCteOs)
                     .Criar();
            }

            // A CartaCorrecaoCTeDtoNull produces null rather than an entity.
            return default;
        }
    }

}
