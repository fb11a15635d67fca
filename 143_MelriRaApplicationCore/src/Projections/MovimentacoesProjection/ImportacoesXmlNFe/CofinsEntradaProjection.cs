/*
 * Picks which COFINS group of an NF-e item to convert and hands it to the matching Morfar
 * overload.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesPisCofinsEntrada;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class CofinsEntradaProjection
    {
        /// <summary>
        /// Returns null when the item has no COFINS element. Otherwise the groups are tested in the
        /// order NT, Aliq, Qtde, Outr, and the first non-null one wins. Only the NT path receives
        /// vProd, because that group has no base of its own. If all four are null, it throws.
        /// </summary>
        public static IPISCOFINS Morfar(this COFINS cofins, RelacaoPisCofinsEntrada relacaoPisCofinsEntrada, decimal vProd)
        {
            if (cofins.IsNull())
                return null;
            if (cofins.COFINSNT.IsNotNull())
                return cofins.COFINSNT.Morfar(relacaoPisCofinsEntrada, vProd);
            if (cofins.COFINSAliq.IsNotNull())
                return cofins.COFINSAliq.Morfar(relacaoPisCofinsEntrada);
            if (cofins.COFINSQtde.IsNotNull())
                return cofins.COFINSQtde.Morfar(relacaoPisCofinsEntrada);
            if (cofins.COFINSOutr.IsNotNull())
                return cofins.COFINSOutr.Morfar(relacaoPisCofinsEntrada);

            throw new Exception("Nenhum grupo de COFINS encontrado nos itens do XML");
        }
    }
}
