/*
 * Copies PIS and COFINS data from a movement item onto an ItemDocumento. When the source is null,
 * the document's default PIS or COFINS is created instead, so the document always ends up with one
 * or the other.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class ItemPisCofinsProjection
    {
        public static void ProjetarItemPis(this ItemDocumento itemDocumentoAuxiliar, MovimentacaoItemPis itemPis)
        {
            if (itemPis.IsNotNull())
            {
                // The fourth argument is always 0.00M. A missing NaturezaReceita sends code 0.
                itemDocumentoAuxiliar.SetarPis(itemPis.CodigoCst, itemPis.PercentualBaseCalculo, itemPis.Percentual, 0.00M, itemPis.PercentualBaseCalculoSt, itemPis.PercentualSt, itemPis.ValorBaseCalculo, itemPis.Valor,
                    itemPis.ValorBaseCalculoSt, itemPis.ValorSt, itemPis.NaturezaReceita?.Codigo ?? 0);
                return;
            }
            // Only reached when itemPis is null, because the branch above returns early.
            itemDocumentoAuxiliar.CriarPisPadrao();
        }

        public static void ProjetarItemCofins(this ItemDocumento itemDocumentoAuxiliar, MovimentacaoItemCofins itemCofins)
        {
            if (itemCofins.IsNotNull())
            {
                // Same layout as the PIS call: 0.00M as the fourth argument, and 0 when
                // NaturezaReceita is absent.
                itemDocumentoAuxiliar.SetarCofins(itemCofins.CodigoCst, itemCofins.PercentualBaseCalculo, itemCofins.Percentual, 0.00M, itemCofins.PercentualBaseCalculoSt, itemCofins.PercentualSt, itemCofins.ValorBaseCalculo, itemCofins.Valor,
                    itemCofins.ValorBaseCalculoSt, itemCofins.ValorSt, itemCofins.NaturezaReceita?.Codigo ?? 0);
                return;
            }
            itemDocumentoAuxiliar.CriarCofinsPadrao();
        }
    }
}
