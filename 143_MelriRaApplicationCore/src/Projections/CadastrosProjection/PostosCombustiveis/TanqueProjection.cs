/*
 * Converts fuel-tank entities to and from DTOs in two forms: the full Tanque form with its pumps,
 * and the lighter TanqueCombustivel form, which carries a reference to a tank plus quantities. A
 * null entity projects to a matching null-object DTO, and a null-object DTO morphs back to null.
 * The collection methods share one pattern: materialize the input with ToListEmptyWhenNull, return
 * an empty sequence when there are no items, and otherwise map each element. The Id of a
 * TanqueCombustivelDto is the referenced tank's id, so Morfar and ProjectedAsDto for
 * TanqueCombustivel round-trip through TanqueReferencia. ProjectedAsCollectionDto is overloaded by
 * receiver type.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.PostosCombustiveis
{
    public static class TanqueProjection
    {
        /// <summary>
        /// Pumps are projected through ProjectedAsCollection, and the base fields are filled by
        /// EntityProjection.ProjectedAsDto before the as cast.
        /// </summary>
        public static TanqueDto ProjectedAsDto(this Tanque tanque)
        {
            return
                !tanque.IsNull()
                    ? EntityProjection.ProjectedAsDto(new TanqueDto
                    {
                        Descricao = tanque.Descricao.ToStringEmptyWhenNull(),
                        Numero = tanque.Numero,
                        CapacidadeNominal = tanque.CapacidadeNominal,
                        Bombas = tanque.Bombas.ProjectedAsCollection()
                    }, tanque) as TanqueDto
                    : new TanqueDtoNull();
        }

        public static IEnumerable<TanqueDto> ProjectedAsCollectionDto(this IEnumerable<Tanque> tanques)
        {
            var tanquesEnumeravel = tanques.ToListEmptyWhenNull();
            if (!tanquesEnumeravel.Any())
            {
                return Enumerable.Empty<TanqueDtoNull>();
            }

            // This is deferred, unlike the TanqueCombustivel overload below, which materializes
            // its result with ToList.
            return tanquesEnumeravel.Select(ProjectedAsDto);
        }

        /// <summary>
        /// Builds only the summary form from a full Tanque. Quantidade and
        /// QuantidadeAplicadoFatorConversao are left unset, and Id takes the tank's own Id.
        /// </summary>
        public static TanqueCombustivelDto ProjectedAsTanqueCombustivelDto(this Tanque tanque)
        {
            return
                !tanque.IsNull()
                    ? new TanqueCombustivelDto
                    {
                        Descricao = tanque.Descricao.ToStringEmptyWhenNull(),
                        Numero = tanque.Numero,
                        Id = tanque.Id.ToStringEmptyWhenDefault()
                    }
                    : (TanqueCombustivelDto)new TanqueCombustivelDtoNull();
        }

        /// <summary>
        /// The DTO's Id becomes TanqueReferencia, linking the result back to the Tanque it
        /// summarises.
        /// </summary>
        public static TanqueCombustivel Morfar(this TanqueCombustivelDto dto)
        {
            if (dto.Is<TanqueCombustivelDtoNull>())
            {
                return null;
            }

            return TanqueCombustivel.Init().ComTanqueReferencia(dto.Id)
                .ComNumeroTanque(dto.Numero)
                .ComDescricao(dto.Descricao)
                .ComQuantidade(dto.Quantidade)
                .ComQuantidadeAplicadoFatorConversao(dto.QuantidadeAplicadoFatorConversao)
                .Build();
        }

        public static IEnumerable<TanqueCombustivel> MorfarCollection(this IEnumerable<TanqueCombustivelDto> dtos)
        {
            var dtosTanqueCombustivel = dtos.ToListEmptyWhenNull();

            if (!dtosTanqueCombustivel.Any())
            {
                return Enumerable.Empty<TanqueCombustivel>();
            }

            // Also deferred. Any null-object element yields a null entry in the sequence instead
            // of being skipped.
            return dtosTanqueCombustivel.Select(dto => dto.Morfar());
        }

        public static IEnumerable<TanqueCombustivelDto> ProjectedAsCollectionTanqueCombustivelDto(this IEnumerable<Tanque> tanques)
        {
            var tanquesEnumeravel = tanques.ToListEmptyWhenNull();
            if (!tanquesEnumeravel.Any())
            {
                return Enumerable.Empty<TanqueCombustivelDtoNull>();
            }

            return tanquesEnumeravel.Select(ProjectedAsTanqueCombustivelDto);
        }

        public static TanqueCombustivelDto ProjectedAsDto(this TanqueCombustivel tanque)
        {
            return
                !tanque.IsNull()
                    ? new TanqueCombustivelDto
                    {
                        Descricao = tanque.Descricao.ToStringEmptyWhenNull(),
                        Numero = tanque.Numero,
                        Id = tanque.TanqueReferencia.ToStringEmptyWhenDefault(),
                        Quantidade = tanque.Quantidade,
                        QuantidadeAplicadoFatorConversao = tanque.QuantidadeAplicadoFatorConversao
                    }
                    : (TanqueCombustivelDto)new TanqueCombustivelDtoNull();
        }

        public static IEnumerable<TanqueCombustivelDto> ProjectedAsCollectionDto(this IEnumerable<TanqueCombustivel> tanques)
        {
            var tanquesEnumeravel = tanques.ToListEmptyWhenNull();
            if (!tanquesEnumeravel.Any())
            {
                return Enumerable.Empty<TanqueCombustivelDto>();
            }

            var retorno = tanquesEnumeravel.Select(tanque =>
                    tanque.ProjectedAsDto())
                .ToList();

            return retorno;
        }

        /// <summary>
        /// ObjectId.Parse runs only on the non-null branch, and it throws when empresaReferencia is
        /// not a valid ObjectId string. The same string and product list are passed on to the pump
        /// morphing.
        /// </summary>
        public static Tanque Morfar(this TanqueDto tanque, string empresaReferencia,
            IEnumerable<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            return
                !tanque.Is<TanqueDtoNull>()
                    ? FluentFactory<TanqueBuilder>.Init()
                        .SetarCapacidadeNominal(tanque.CapacidadeNominal)
                        .SetarEmpresaReferencia(ObjectId.Parse(empresaReferencia))
                        .SetarDescricao(tanque.Descricao)
                        .SetarNumero(tanque.Numero)
                        .SetarBombas(tanque.Bombas.MorfarCollection(empresaReferencia, produtosServicosEmpresa))
                        .SetarAtivo(tanque.Ativo)
                        .SetarId(tanque.Id)
                        .SetarVersao(tanque.Versao)
                        .Criar()
                    : (Tanque)null;
        }

        /// <summary>
        /// Returns null, not an empty sequence, when ajusteVolume is null. Otherwise it lazily maps
        /// each tank adjustment to its reference and volume.
        /// </summary>
        public static IEnumerable<AjusteVolumeTanqueDto> ProjectedAsCollectionDto(this AjusteVolume ajusteVolume)
        {
            if (!ajusteVolume.IsNull())
            {
                return
                    ajusteVolume.Tanques.Select(
                        x => new AjusteVolumeTanqueDto
                        {
                            TanqueReferencia = x.TanqueReferencia.ToStringEmptyWhenDefault(),
                            Volume = x.Volume
                        });
            }

            return null;
        }
    }
}
