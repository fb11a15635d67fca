/*
 * Maps stock-count check items between the domain entity and its DTO in both directions. The DTO
 * side copies the plain fields and hands both stock values to their own projections. The entity
 * side rebuilds each item through the entity's fluent builder and converts each stock DTO back
 * with Morfar(0) followed by ObterEstoqueMovimentacao(null). Both collection methods return an
 * empty sequence when there is nothing to map and otherwise return lazy Select results.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Auxiliares.ConferenciasEstoque;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConferenciasEstoque;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class ItemConferenciaEstoqueProjection
    {
        /// <summary>
        /// Nothing checks item for null, so the caller must pass a real item.
        /// </summary>
        public static ItemConferenciaEstoqueDto ProjectedAsDto(this ItemConferenciaEstoque item)
        {
            return new ItemConferenciaEstoqueDto()
            {
                ProdutoServicoEmpresaReferencia = item.ProdutoServicoEmpresaReferencia,
                Descricao = item.Descricao,
                Codigo = item.Codigo,
                EstoqueSistema = item.EstoqueSistema.ProjectedAsDto(),
                EstoqueInformado = item.EstoqueInformado.ProjectedAsDto(),
                Custo = item.Custo
            };
        }

        public static IEnumerable<ItemConferenciaEstoqueDto> ProjectedAsCollectionDto(this IEnumerable<ItemConferenciaEstoque> itens)
        {
            // Materialized once so that the emptiness check and the Select read the same list
            // instead of enumerating itens twice.
            var lista = itens.ToListEmptyWhenNull();
            if (!lista.Any())
            {
                return Enumerable.Empty<ItemConferenciaEstoqueDto>();
            }



            return lista.Select(ProjectedAsDto);
        }

        public static IEnumerable<ItemConferenciaEstoque> MorfarCollection(this IEnumerable<ItemConferenciaEstoqueDto> itens)
        {
            var list = itens.ToListEmptyWhenNull();
            if (!list.Any())
            {
                return Enumerable.Empty<ItemConferenciaEstoque>();
            }

            return list.Select(Morfar);
        }


        /// <summary>
        /// The ?. lets a null result from a stock Morfar pass null to the builder instead of
        /// throwing. The DTO's Custo is stored through ComPreco.
        /// </summary>
        public  static ItemConferenciaEstoque Morfar(this ItemConferenciaEstoqueDto dto)
        {
            return ItemConferenciaEstoque.Criar()
                .ComCodigo(dto.Codigo)
                .ComDescricao(dto.Descricao)          
                .ComProdutoServicoEmpresaReferencia(dto.ProdutoServicoEmpresaReferencia)
                .ComEstoqueInformado(dto.EstoqueInformado.Morfar(0)?.ObterEstoqueMovimentacao(null))
                .ComEstoqueSistema(dto.EstoqueSistema.Morfar(0)?.ObterEstoqueMovimentacao(null))
                .ComPreco(dto.Custo)
                .Build();           
        }
    }
}
