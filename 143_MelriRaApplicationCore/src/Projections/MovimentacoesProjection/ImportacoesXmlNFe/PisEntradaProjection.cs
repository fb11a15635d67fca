/*
 * Dispatches an NF-e PIS group to the projection for whichever subgroup is filled, checking PISNT,
 * PISAliq, PISQtde and PISOutr in that order, so the first non-null one wins.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesPisCofinsEntrada;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Q01;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class PisEntradaProjection
    {
        /// <summary>
        /// vProd is forwarded only to the non-taxed projection, which uses it as the calculation
        /// base.
        /// </summary>
        public static IPISCOFINS Morfar(this PIS pis, RelacaoPisCofinsEntrada relacaoPisCofinsEntrada, decimal vProd)
        {
            if (pis.IsNull())
                return null;

            if (pis.PISNT.IsNotNull())
                return pis.PISNT.Morfar(relacaoPisCofinsEntrada, vProd);

            if (pis.PISAliq.IsNotNull())
                return pis.PISAliq.Morfar(relacaoPisCofinsEntrada);

            if (pis.PISQtde.IsNotNull())
                return pis.PISQtde.Morfar(relacaoPisCofinsEntrada);

            if (pis.PISOutr.IsNotNull())
                return pis.PISOutr.Morfar(relacaoPisCofinsEntrada);

            // Reached when the PIS group exists but every subgroup is null, so the import fails
            // instead of returning an empty tax.
            throw new Exception("Nenhum grupo de PIS encontrado nos itens do XML");
        }
    }
}
