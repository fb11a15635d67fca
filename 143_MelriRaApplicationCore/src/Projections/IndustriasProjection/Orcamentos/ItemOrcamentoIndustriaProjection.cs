/*
 * Projects quote line items to DTOs, morphs DTOs back into items, and builds the report rows that
 * OrcamentoIndustriaProjection uses. Unlike the other projections here, the single-item methods
 * have no null check and no null-object DTO. Each item must therefore be non-null, and so must its
 * FichaTecnica wherever that is read. Each collection method materialises its input once with
 * ToListEmptyWhenNull, returns an empty sequence when the list has no elements, and otherwise
 * projects lazily with Select.
 */
using MelriRa.Application.Core.Projections.IndustriasProjection.FichasTecnicas;
using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Orcamentos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.Orcamentos
{
    public static class ItemOrcamentoIndustriaProjection
    {
        /// <summary>
        /// This method is private, so items are projected only through ProjectedAsCollectionDto.
        /// The domain field ProdutoProduzidoReferencia is turned into the DTO's ProdutoReferencia
        /// string by HelperObjectId.
        /// </summary>
        private static ItemOrcamentoIndustriaDto ProjectedAsDto(this ItemOrcamentoIndustria itemOrcamentoIndustria)
        {
            return new ItemOrcamentoIndustriaDto
            {
                FichaTecnica = itemOrcamentoIndustria.FichaTecnica.ProjectedAsDto(),
                PrecoCusto = itemOrcamentoIndustria.PrecoCusto,
                PrecoVenda = itemOrcamentoIndustria.PrecoVenda,
                Descricao = HelperString.ToStringEmptyWhenNull(itemOrcamentoIndustria.Descricao),
                CodigoInterno = HelperString.ToStringEmptyWhenNull(itemOrcamentoIndustria.CodigoInterno),
                Total = itemOrcamentoIndustria.Total,
                Quantidade = itemOrcamentoIndustria.Quantidade,
                ProdutoReferencia = HelperObjectId.ToStringEmptyWhenDefault(itemOrcamentoIndustria.ProdutoProduzidoReferencia)
            };
        }

        public static IEnumerable<ItemOrcamentoIndustriaDto> ProjectedAsCollectionDto(this IEnumerable<ItemOrcamentoIndustria> items)
        {
            var itens = items.ToListEmptyWhenNull();

            if (!itens.Any())
            {
                return Enumerable.Empty<ItemOrcamentoIndustriaDto>();
            }

            return itens.Select(x => x.ProjectedAsDto());
        }

        /// <summary>
        /// Total and Quantidade are not handed to the builder, so any values they hold in the DTO
        /// do not reach the rebuilt item.
        /// </summary>
        public static ItemOrcamentoIndustria Morfar(this ItemOrcamentoIndustriaDto dto)
        {
            return ItemOrcamentoIndustria.Criar()
                                         .ComCodigoInterno(dto.CodigoInterno)
                                         .ComDescricao(dto.Descricao)
                                         .ComFichaTecnica(dto.FichaTecnica.Morfar())
                                         .ComPrecoCusto(dto.PrecoCusto)
                                         .ComPrecoVenda(dto.PrecoVenda)
                                         .ComProdutoReferencia(dto.ProdutoReferencia)
                                         .Build();
        }

        public static IEnumerable<ItemOrcamentoIndustria> MorfarCollection(this IEnumerable<ItemOrcamentoIndustriaDto> items)
        {
            var itens = items.ToListEmptyWhenNull();

            if (!itens.Any())
            {
                return Enumerable.Empty<ItemOrcamentoIndustria>();
            }

            // Morfar runs lazily per DTO, so an exception from the builder or from
            // FichaTecnica.Morfar surfaces while the caller enumerates, not when this method
            // returns.
            return itens.Select(Morfar);
        }

        /// <summary>
        /// Report rows take ProdutoProduzidoQuantidade from the technical sheet's PrevisaoProducao,
        /// not from the item's own Quantidade.
        /// </summary>
        private static OrcamentoIndustriaRelatorioItemDto ProjectedAsRelatorioDto(this ItemOrcamentoIndustria item)
        {
            // TotalMateriasPrimas sums PrecoCusto × Quantidade over every raw material of every
            // production step. For example, step one with 3 at 2.00 and 2 at 1.50 gives 9.00, and
            // step two with 1 at 4.00 gives 4.00, so the row shows 13.00. A sheet with no steps
            // gives 0.
            return new OrcamentoIndustriaRelatorioItemDto
            {
                ProdutoProduzidoDescricao = HelperString.ToStringEmptyWhenNull(item.Descricao),
                TotalMateriasPrimas = item.FichaTecnica.EtapasProducao.Sum(etapaProducao => etapaProducao.MateriasPrimas.Sum(x => x.PrecoCusto * x.Quantidade)),
                ProdutoProduzidoPrecoCusto = item.PrecoCusto,
                ProdutoProduzidoPrecoVenda = item.PrecoVenda,
                ProdutoProduzidoQuantidade = item.FichaTecnica.PrevisaoProducao,
                ProdutoProduzidoValorTotal = item.Total
            };
        }

        public static IEnumerable<OrcamentoIndustriaRelatorioItemDto> ProjectedAsCollectionRelatorioDto(this IEnumerable<ItemOrcamentoIndustria> items)
        {
            var itens = items.ToListEmptyWhenNull();
            
            if (!itens.Any())
            {
                return Enumerable.Empty<OrcamentoIndustriaRelatorioItemDto>();
            }
            
            return itens.Select(ProjectedAsRelatorioDto);
        }
    }
}
