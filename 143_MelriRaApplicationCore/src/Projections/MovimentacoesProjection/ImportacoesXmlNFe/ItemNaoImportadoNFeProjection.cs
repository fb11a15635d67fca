/*
 * Converts domain records of NF-e XML items that were not imported into DTOs, either one item or a
 * whole collection. The collection method turns its input into a list, returns an empty list when
 * there is nothing to map, and otherwise sends each element through the single-item method. That
 * method hands nested values (NCM, item type, supplier relation, lots, medication and supplier
 * entry data) to their own projection extensions. A null-object DTO stands in for a missing item.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.NsCMNsBS;
using MelriRa.Application.Core.Projections.CadastrosProjection.RelacoesProdutoFornecedor;
using MelriRa.Application.Core.Projections.EntradasProjection.RelacoesDadosFornecedorEntrada;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ImportacoesXmlNFe;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class ItemNaoImportadoNFeProjection
    {
        public static ItemNaoImportadoNFeDto ProjectedAsDto(this ItemNaoImportadoNFe itemNaoImportadoNFe)
        {
            if (!HelperObject.IsNull(itemNaoImportadoNFe))
            {
                // Three fields (Unidade, Cest, UnidadeTributavel) go through
                // ToStringEmptyWhenNull, while the other strings are copied as they are. The
                // source property ItemRelacaoProdutoServicoEmpresaFornecedor lands in the
                // differently named ItemRelacaoProdutoFornecedor.
                return new ItemNaoImportadoNFeDto
                {
                    Codigo = itemNaoImportadoNFe.Codigo,
                    Barras = itemNaoImportadoNFe.Barras,
                    BarrasTributavel = itemNaoImportadoNFe.BarrasTributavel,
                    Descricao = itemNaoImportadoNFe.Descricao,
                    Ncm = itemNaoImportadoNFe.Ncm.ProjectedAsDto(),
                    TipoItem = itemNaoImportadoNFe.TipoItem.ProjectedAsDto(),
                    Cfop = itemNaoImportadoNFe.Cfop,
                    CstCsosn = itemNaoImportadoNFe.CstCsosn,
                    Unidade = HelperString.ToStringEmptyWhenNull(itemNaoImportadoNFe.Unidade),
                    ValorUnitario = itemNaoImportadoNFe.ValorUnitario,
                    Cest = HelperString.ToStringEmptyWhenNull(itemNaoImportadoNFe.Cest),
                    ItemRelacaoProdutoFornecedor = itemNaoImportadoNFe.ItemRelacaoProdutoServicoEmpresaFornecedor.ProjectedAsDto(),
                    UnidadeTributavel = HelperString.ToStringEmptyWhenNull(itemNaoImportadoNFe.UnidadeTributavel),
                    Quantidade = itemNaoImportadoNFe.Quantidade,
                    CodigoAnp = itemNaoImportadoNFe.CodigoAnp,
                    PercentualGlp = itemNaoImportadoNFe.PercentualGlp,
                    PercentualGlpNacional = itemNaoImportadoNFe.PercentualGlpNacional,
                    PercentualGlpImportado = itemNaoImportadoNFe.PercentualGlpImportado,
                    PercentualBioDiesel = itemNaoImportadoNFe.PercentualBioDiesel,
                    Lotes = itemNaoImportadoNFe.Lotes.ProjectedAsCollectionDto(),
                    Medicamento = itemNaoImportadoNFe.Medicamento.ProjectedAsDto(),
                    RelacoesDadosFornecedorEntrada = itemNaoImportadoNFe.RelacoesDadosFornecedorEntrada.ProjectedAsCollectionDto(),
                    OrigemMercadoria = itemNaoImportadoNFe.OrigemMercadoria,
                    CstPis = itemNaoImportadoNFe.CstPis,
                    CstCofins = itemNaoImportadoNFe.CstCofins,
                    CstIpi = itemNaoImportadoNFe.CstIpi
                };
            }
            // Returned instead of null, so callers always receive an ItemNaoImportadoNFeDto
            // instance. This works because the null-object type is assignable to the declared
            // return type.
            return new ItemNaoImportadoNFeDtoNull();
        }

        public static IEnumerable<ItemNaoImportadoNFeDto> ProjectedAsCollectionDto(this IEnumerable<ItemNaoImportadoNFe> itensNaoImportadosNFe)
        {
            // ToListEmptyWhenNull makes the input a list before it is checked, so the sequence is
            // enumerated only once.
            var itensNaoImportadosNFeList = itensNaoImportadosNFe.ToListEmptyWhenNull();

            if (!itensNaoImportadosNFeList.Any())
            {
                // The list of the null-object type is returned through IEnumerable covariance. An
                // empty input yields an empty sequence rather than null.
                return new List<ItemNaoImportadoNFeDtoNull>();
            }

            // ToList runs every projection right away instead of deferring it, and each element
            // gets the same null handling as a single item.
            return itensNaoImportadosNFeList.Select(itemNaoImportadoNFe => itemNaoImportadoNFe.ProjectedAsDto()).ToList();
        }
    }
}
