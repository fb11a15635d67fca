/*
 * Fills the ICMS percentages and values of an ItemDocumentoProduto from a movement item's totals,
 * or sets default percentages when the item has no ICMS record.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using static TalriBex.Framework.Helpers.HelperExtensions;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class ItemPercentualProjection
    {
        public static void ProjetarItemPercentualProduto(this ItemDocumentoProduto itemDocumentoAuxiliarProduto,
                      MovimentacaoItem item, int origemMovimentacao, int ufCodigoIbgePessoa)
        {
            // MovimentacaoItemTotalizacao is dereferenced without a check and must be non-null;
            // only the ICMS record itself is tested.
            var icms = item.MovimentacaoItemTotalizacao.MovimentacaoItemIcms;
            var icmsDest = item.MovimentacaoItemTotalizacao.MovimentacaoItemIcmsUfDest;

            if (icms != null)
            {
                // Both modalities are passed by name through GetNameEnum. A missing UF-destination
                // record gives 0 and a missing observation gives null, and item.Cfop must be
                // non-null. The caller's origin and IBGE state code are passed through as the last
                // two arguments.
                itemDocumentoAuxiliarProduto.SetarPercentual(icms.CodigoCsosnCst, icms.OrigemMercadoria, icms.ModalidadeBaseCalculo.GetNameEnum(),
                icms.ModalidadeBaseCalculoSt.GetNameEnum(), icms.PercentualBaseIcms, icms.Percentual, icms.PercentualMva,
                icms.PercentualInterno, icms.PercentualBaseCalculoSt, icms.PercentualCreditoSimples,
                icms.PercentualDiferimento, (icmsDest?.PercentualCombatePobrezaUfDest) ?? 0, 0, icms.Observacao?.Descricao,
               item.Cfop.Codigo, icms.ValorBaseCalculo, icms.Valor, icms.PercentualBaseCalculoSt, icms.ValorSt, 0,
               icms.ValorDiferimento, icms.PercentualReducao, icms.ValorCreditoSimples, origemMovimentacao, ufCodigoIbgePessoa);
            }
            else
            {
                itemDocumentoAuxiliarProduto.CriarPercentualPadrao();
            }
        }
    }
}
