/*
 * Two parallel extensions set Pis and Cofins on any ItemDocumento, so they serve both product and
 * service items. Each passes through CodigoCst, the base and rate percentages, their
 * SubstituicaoTributaria counterparts and the values. Both percentualOutrasDespesas and
 * valorOutrasDespesas are zero. A null source instead gets the default from CriarPisPadrao or
 * CriarCofinsPadrao.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.ServiceDfe.Objects.Movimentacaoes.Impostos.PisCofins;

namespace TalriBex.FrameworkDfe.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class ItemPisCofinsProjection
    {
        public static void ProjetarItemPis(this ItemDocumento itemDocumentoAuxiliar,
            IItemPisCofins itemPis)
        {
            // Pis is checked on its own, so an item may end with a real Pis and a default Cofins,
            // or the reverse.
            if (itemPis.IsNotNull())
            {
                itemDocumentoAuxiliar.SetarPis(itemPis.CodigoCst, itemPis.PercentualBaseCalculo, itemPis.Percentual,
                    percentualOutrasDespesas: decimal.Zero,
                    itemPis.PercentualBaseCalculoSubstituicaoTributaria,
                    itemPis.PercentualSubstituicaoTributaria, itemPis.ValorBaseCalculo, itemPis.Valor,
                    itemPis.ValorBaseCalculoSubstituicaoTributaria,
                    itemPis.ValorSubstituicaoTributaria,
                    valorOutrasDespesas: 0);
            }
            else
            {
                itemDocumentoAuxiliar.CriarPisPadrao();
            }
        }

        public static void ProjetarItemCofins(this ItemDocumento itemDocumentoAuxiliar,
            IItemPisCofins itemCofins)
        {
            // Cofins follows the same rule: a non-null source copies every field, and a null one
            // gets the default.
            if (itemCofins.IsNotNull())
            {
                itemDocumentoAuxiliar.SetarCofins(itemCofins.CodigoCst, itemCofins.PercentualBaseCalculo,
                    itemCofins.Percentual,
                    percentualOutrasDespesas: decimal.Zero,
                    itemCofins.PercentualBaseCalculoSubstituicaoTributaria,
                    itemCofins.PercentualSubstituicaoTributaria, itemCofins.ValorBaseCalculo, itemCofins.Valor,
                    itemCofins.ValorBaseCalculoSubstituicaoTributaria,
                    itemCofins.ValorSubstituicaoTributaria,
                    valorOutrasDespesas: 0);
            }
            else
            {
                itemDocumentoAuxiliar.CriarCofinsPadrao();
            }
        }
    }
}
