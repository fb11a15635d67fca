/*
 * Fills the IPI data of an ItemDocumentoProduto from a MovimentacaoItemIpi, or sets a default IPI
 * when the IsNotNull check fails.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using static TalriBex.Framework.Helpers.HelperExtensions;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class ItemIpiProjection
    {
        public static void ProjetarItemItemIpiProduto(this ItemDocumentoProduto itemDocumentoAuxiliarProduto, MovimentacaoItemIpi itemIpi, int origemMovimentacao)
        {
            if (itemIpi.IsNotNull())
            {
                // origemMovimentacao is passed through unchanged, and only this branch uses it.
                itemDocumentoAuxiliarProduto.SetarIpi(itemIpi.CodigoCst, itemIpi.PercentualBaseCalculo,
                    itemIpi.Percentual, itemIpi.ValorUnidade, itemIpi.CodigoEnquadramentoIpi, itemIpi.ValorBaseCalculo, itemIpi.Valor,
                    origemMovimentacao);
            }
            else
            {
                // CriarIpiPadrao takes no arguments, so nothing from the caller reaches the item
                // on this path.
                itemDocumentoAuxiliarProduto.CriarIpiPadrao();
            }
        }
    }
}
