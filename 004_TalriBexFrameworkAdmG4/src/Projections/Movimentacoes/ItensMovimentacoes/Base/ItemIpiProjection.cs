/*
 * Copies an item's IPI data onto a product document item, or creates the default IPI when the item
 * has none.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Enums;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class ItemIpiProjection
    {
        public static void ProjetarItemItemIpiProduto(this ItemDocumentoProduto itemDocumentoAuxiliarProduto, ItemIpi itemIpi, int origemMovimentacao)
        {
            if (itemIpi.IsNotNull())
            {
                // The fourth argument is always zero. origemMovimentacao is forwarded unchanged as
                // the last argument.
                itemDocumentoAuxiliarProduto.SetarIpi(itemIpi.CodigoCst,
                                                      itemIpi.PercentualBaseCalculo,
                                                      itemIpi.Percentual,
                                                      0.0M,
                                                      itemIpi.CodigoEnquadramentoIpi,
                                                      itemIpi.ValorBaseCalculo,
                                                      itemIpi.Valor,
                                                      origemMovimentacao);
            }
            else
            {
                // With no ItemIpi, CriarIpiPadrao supplies the values, so the caller never has to
                // pass a null IPI.
                itemDocumentoAuxiliarProduto.CriarIpiPadrao();
            }
        }
    }
}
