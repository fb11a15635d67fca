/*
 * Sets PIS and COFINS on any ItemDocumento through two parallel extensions that share the
 * ItemPisCofins shape. When the record exists, each copies CST, base percentages, rates and values
 * (normal and ST), with the fourth and last arguments fixed at zero; otherwise each calls the
 * matching default creator.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class ItemPisCofinsProjection
    {
        public static void ProjetarItemPis(this ItemDocumento itemDocumentoAuxiliar, ItemPisCofins itemPis)
        {
            // The null check chooses between copying the record and the default, so callers may
            // pass items that have no PIS data.
            if (itemPis.IsNotNull())
            {
                itemDocumentoAuxiliar.SetarPis(
                    itemPis.CodigoCst,
                    itemPis.PercentualBaseCalculo,
                    itemPis.Percentual,
                    0M,
                    itemPis.PercentualBaseCalculoSt,
                    itemPis.PercentualSt,
                    itemPis.ValorBaseCalculo,
                    itemPis.Valor,
                    itemPis.ValorBaseCalculoSt,
                    itemPis.ValorSt,
                    0);
            }
            else
            {
                itemDocumentoAuxiliar.CriarPisPadrao();
            }
        }

        public static void ProjetarItemCofins(this ItemDocumento itemDocumentoAuxiliar, ItemPisCofins itemCofins)
        {
            // Mirrors the PIS branch argument for argument, calling SetarCofins and
            // CriarCofinsPadrao instead.
            if (itemCofins.IsNotNull())
            {
                itemDocumentoAuxiliar.SetarCofins(
                    itemCofins.CodigoCst,
                    itemCofins.PercentualBaseCalculo,
                    itemCofins.Percentual,
                    0M,
                    itemCofins.PercentualBaseCalculoSt,
                    itemCofins.PercentualSt,
                    itemCofins.ValorBaseCalculo,
                    itemCofins.Valor,
                    itemCofins.ValorBaseCalculoSt,
                    itemCofins.ValorSt,
                    0);
            }
            else
            {
                itemDocumentoAuxiliar.CriarCofinsPadrao();
            }
        }
    }
}
