/*
 * Sets an item's PIS and COFINS tax data on a document item. The two methods are separate but have
 * the same shape. Each forwards the item's percentages, bases and values when data is present, and
 * otherwise creates the defaults. The same ItemPisCofins type feeds both, so the caller chooses
 * which instance goes to which method.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class ItemPisCofinsProjection
    {
        public static void ProjetarItemPis(this ItemDocumento itemDocumentoAuxiliar, ItemPisCofins itemPis)
        {
            if (itemPis.IsNotNull())
            {
                // The fourth argument is always zero and the last is always 0. Everything else
                // comes straight from itemPis in base, percentage, then value order.
                itemDocumentoAuxiliar.SetarPis(itemPis.CodigoCst,
                                               itemPis.PercentualBaseCalculo,
                                               itemPis.Percentual,
                                               0.0M,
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
                // A null itemPis is replaced by the document's default PIS, so later steps always
                // find a PIS set.
                itemDocumentoAuxiliar.CriarPisPadrao();
            }
        }

        public static void ProjetarItemCofins(this ItemDocumento itemDocumentoAuxiliar, ItemPisCofins itemCofins)
        {
            if (itemCofins.IsNotNull())
            {
                // The argument layout mirrors SetarPis, including the zero fourth argument and the
                // trailing 0.
                itemDocumentoAuxiliar.SetarCofins(itemCofins.CodigoCst,
                                                  itemCofins.PercentualBaseCalculo,
                                                  itemCofins.Percentual,
                                                  0.0M,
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
                // A null itemCofins creates the default COFINS, matching the PIS branch.
                itemDocumentoAuxiliar.CriarCofinsPadrao();
            }
        }

    }
}
