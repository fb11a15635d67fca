/*
 * Sets a product item's Ipi data from an IItemIpi, or falls back to CriarIpiPadrao when none is
 * given.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.ServiceDfe.Objects.Movimentacaoes.Impostos.Ipis;

namespace TalriBex.FrameworkDfe.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class ItemIpiProjection
    {
        public static void ProjetarItemItemIpiProduto(this ItemDocumentoProduto itemDocumentoAuxiliarProduto,
            IItemIpi itemIpi, int origemMovimentacao)
        {
            if (itemIpi.IsNotNull())
            {
                // CodigoCst, the percentages, CodigoEnquadramento and the values pass through
                // unchanged. percentualOutrasDespesas is fixed at zero, and the caller's origin is
                // appended last.
                itemDocumentoAuxiliarProduto.SetarIpi(itemIpi.CodigoCst,
                    itemIpi.PercentualBaseCalculo,
                    itemIpi.Percentual,
                    percentualOutrasDespesas: decimal.Zero,
                    itemIpi.CodigoEnquadramento, itemIpi.ValorBaseCalculo,
                    itemIpi.Valor, origemMovimentacao);
            }
            else
            {
                itemDocumentoAuxiliarProduto.CriarIpiPadrao();
            }
        }
    }
}
