/*
 * Sets an item's IPI from the given ItemIpi, or calls CriarIpiPadrao when it is null, so one of
 * the two setters runs on every call.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class ItemIpiProjection
    {
        public static void ProjetarItemItemIpiProduto(this ItemDocumentoProduto itemDocumentoAuxiliarProduto, ItemIpi itemIpi, int origemMovimentacao)
        {
            if (itemIpi.IsNotNull())
            {
                // The fourth value is fixed at zero and the movement origin is passed through
                // unchanged.
                itemDocumentoAuxiliarProduto.SetarIpi(
                    itemIpi.CodigoCst,
                    itemIpi.PercentualBaseCalculo,
                    itemIpi.Percentual,
                    0M,
                    itemIpi.CodigoEnquadramentoIpi,
                    itemIpi.ValorBaseCalculo,
                    itemIpi.Valor,
                    origemMovimentacao);
            }
            else
            {
                itemDocumentoAuxiliarProduto.CriarIpiPadrao();
            }
        }
    }
}
