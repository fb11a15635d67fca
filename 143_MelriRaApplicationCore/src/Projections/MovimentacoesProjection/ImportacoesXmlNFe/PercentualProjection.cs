/*
 * Extension methods that read the tax groups of an imported NF-e item: ICMS, PIS, COFINS and IPI.
 * Each of these elements carries its data in one of several alternative sub-groups. Each method
 * checks those sub-groups in a fixed order and acts on the first one that is not null. Morfar
 * passes that ICMS sub-group to the Morfar overload for its type, which builds an
 * IPercentualDigitado. The other methods return only the sub-group's CST, CSOSN or origin code.
 * The methods share no state and can be called independently in any order.
 */
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.O01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Q01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class PercentualProjection
    {
        /// <summary>
        /// Builds the percentage record from the first populated ICMS sub-group, passing
        /// operacaoFiscal and the optional situacaoTributaria through unchanged. If more than one
        /// sub-group were populated, the earlier one in this sequence wins. For example, an ICMS
        /// holding only Icms20 falls through the Icms00 to Icms15 checks and returns
        /// Icms20.Morfar(...).
        /// </summary>
        public static IPercentualDigitado Morfar(this ICMS icms, OperacaoFiscal operacaoFiscal, ISituacaoTributaria situacaoTributaria = null)
        {
            // A null ICMS yields null. A non-null ICMS with no sub-group set does not return null;
            // it throws at the end of the method.
            if(icms.IsNull())
                return null;

            if (icms.Icms00.IsNotNull())
                return icms.Icms00.Morfar(operacaoFiscal, situacaoTributaria);

            if (icms.Icms02.IsNotNull())
                return icms.Icms02.Morfar(operacaoFiscal, situacaoTributaria);

            if (icms.Icms10.IsNotNull())
                return icms.Icms10.Morfar(operacaoFiscal, situacaoTributaria);

            if (icms.Icms15.IsNotNull())
                return icms.Icms15.Morfar(operacaoFiscal, situacaoTributaria);

            if (icms.Icms20.IsNotNull())
                return icms.Icms20.Morfar(operacaoFiscal, situacaoTributaria);

            if (icms.Icms30.IsNotNull())
                return icms.Icms30.Morfar(operacaoFiscal, situacaoTributaria);

            if (icms.Icms40.IsNotNull())
                return icms.Icms40.Morfar(operacaoFiscal, situacaoTributaria);

            if (icms.Icms51.IsNotNull())
                return icms.Icms51.Morfar(operacaoFiscal, situacaoTributaria);

            if (icms.Icms53.IsNotNull())
                return icms.Icms53.Morfar(operacaoFiscal, situacaoTributaria);

            if (icms.Icms60.IsNotNull())
                return icms.Icms60.Morfar(operacaoFiscal, situacaoTributaria);

            if (icms.Icms61.IsNotNull())
                return icms.Icms61.Morfar(operacaoFiscal, situacaoTributaria);

            if (icms.Icms70.IsNotNull())
                return icms.Icms70.Morfar(operacaoFiscal, situacaoTributaria);

            if (icms.Icms90.IsNotNull())
                return icms.Icms90.Morfar(operacaoFiscal, situacaoTributaria);

            // The SN-prefixed sub-groups are checked only after every plain IcmsNN group is null.
            // IcmsST comes between IcmsSN500 and IcmsSN900, and IcmsPart is checked last.
            if (icms.IcmsSN101.IsNotNull())
                return icms.IcmsSN101.Morfar(operacaoFiscal, situacaoTributaria);

            if (icms.IcmsSN102.IsNotNull())
                return icms.IcmsSN102.Morfar(operacaoFiscal, situacaoTributaria);

            if (icms.IcmsSN201.IsNotNull())
                return icms.IcmsSN201.Morfar(operacaoFiscal, situacaoTributaria);

            if (icms.IcmsSN202.IsNotNull())
                return icms.IcmsSN202.Morfar(operacaoFiscal, situacaoTributaria);
            
            if (icms.IcmsSN500.IsNotNull())
                return icms.IcmsSN500.Morfar(operacaoFiscal, situacaoTributaria);

            if (icms.IcmsST.IsNotNull())
                return icms.IcmsST.Morfar(operacaoFiscal, situacaoTributaria);

            if (icms.IcmsSN900.IsNotNull())
                return icms.IcmsSN900.Morfar(operacaoFiscal, situacaoTributaria);

            if (icms.IcmsPart.IsNotNull())
                return icms.IcmsPart.Morfar(operacaoFiscal, situacaoTributaria);

            // Reached only when every sub-group listed above is null.
            throw new Exception("Nenhum grupo de ICMS encontrado nos itens do XML");
        }

        /// <summary>
        /// Returns the code of the first populated ICMS sub-group. The plain groups and IcmsPart
        /// give their CST, the SN groups give their CSOSN, and IcmsST is read through its CST. A
        /// null ICMS or one with no sub-group gives null; Morfar throws in the second case. The
        /// order here differs from Morfar because IcmsPart is checked right after Icms90. So if
        /// IcmsPart and an SN group were both set, this method and Morfar would read different
        /// sub-groups.
        /// </summary>
        public static int? RetornarCstCsosn(this ICMS icms)
        {
            if (icms.IsNull())
                return null;
            if (icms.Icms00.IsNotNull())
                return icms.Icms00.CST;
            if (icms.Icms02.IsNotNull())
                return icms.Icms02.CST;
            if (icms.Icms10.IsNotNull())
                return icms.Icms10.CST;
            if (icms.Icms15.IsNotNull())
                return icms.Icms15.CST;
            if (icms.Icms20.IsNotNull())
                return icms.Icms20.CST;
            if (icms.Icms30.IsNotNull())
                return icms.Icms30.CST;
            if (icms.Icms40.IsNotNull())
                return icms.Icms40.CST;
            if (icms.Icms51.IsNotNull())
                return icms.Icms51.CST;
            if (icms.Icms53.IsNotNull())
                return icms.Icms53.CST;
            if (icms.Icms60.IsNotNull())
                return icms.Icms60.CST;
            if (icms.Icms61.IsNotNull())
                return icms.Icms61.CST;
            if (icms.Icms70.IsNotNull())
                return icms.Icms70.CST;
            if (icms.Icms90.IsNotNull())
                return icms.Icms90.CST;
            if (icms.IcmsPart.IsNotNull())
                return icms.IcmsPart.CST;

            if (icms.IcmsSN101.IsNotNull())
                return icms.IcmsSN101.CSOSN;
            if (icms.IcmsSN102.IsNotNull())
                return icms.IcmsSN102.CSOSN;
            if (icms.IcmsSN201.IsNotNull())
                return icms.IcmsSN201.CSOSN;
            if (icms.IcmsSN202.IsNotNull())
                return icms.IcmsSN202.CSOSN;
            if (icms.IcmsSN500.IsNotNull())
                return icms.IcmsSN500.CSOSN;
            if (icms.IcmsST.IsNotNull())
                return icms.IcmsST.CST;
            if (icms.IcmsSN900.IsNotNull())
                return icms.IcmsSN900.CSOSN;
            
            return null;
        }

        /// <summary>
        /// Returns the CST of the first populated PIS sub-group, checked in the order PISAliq,
        /// PISNT, PISOutr, PISQtde. The return type is a non-nullable int, so 0 is returned both
        /// for a null PIS and when no sub-group is set. Callers cannot tell those cases apart from
        /// a sub-group whose CST is 0.
        /// </summary>
        public static int RetornarCstPis(this PIS pis)
        {
            if (pis.IsNull())
                return 0;

            if (pis.PISAliq.IsNotNull())
                return pis.PISAliq.CST;

            if (pis.PISNT.IsNotNull())
                return pis.PISNT.CST;

            if (pis.PISOutr.IsNotNull())
                return pis.PISOutr.CST;

            if (pis.PISQtde.IsNotNull())
                return pis.PISQtde.CST;

            return 0;
        }

        /// <summary>
        /// Returns the CST of the first populated COFINS sub-group, following the same order as the
        /// PIS method (Aliq, NT, Outr, Qtde). It also falls back to 0 when the COFINS is null or
        /// empty.
        /// </summary>
        public static int RetornarCofins(this COFINS cofins)
        {
            if (cofins.IsNull())
                return 0;

            if (cofins.COFINSAliq.IsNotNull())
                return cofins.COFINSAliq.CST;

            if (cofins.COFINSNT.IsNotNull())
                return cofins.COFINSNT.CST;

            if (cofins.COFINSOutr.IsNotNull())
                return cofins.COFINSOutr.CST;

            if (cofins.COFINSQtde.IsNotNull())
                return cofins.COFINSQtde.CST;

            return 0;
        }

        /// <summary>
        /// Only two IPI sub-groups are considered: IPINT is checked before IPITrib. If neither is
        /// set, or the IPI is null, the result is 0.
        /// </summary>
        public static int RetornarIpi(this IPI ipi)
        {
            if (ipi.IsNull())
                return 0;

            if (ipi.IPINT.IsNotNull())
                return ipi.IPINT.CST;

            if (ipi.IPITrib.IsNotNull())
                return ipi.IPITrib.CST;

            return 0;
        }

        /// <summary>
        /// Returns the orig value of the first populated ICMS sub-group. It follows the same order
        /// as RetornarCstCsosn, so it reads the same sub-group that method takes its code from. A
        /// null ICMS or one with no sub-group gives null.
        /// </summary>
        public static int? RetornarOrigemMercadoria(this ICMS icms)
        {
            if (icms.IsNull())
                return null;
            if (icms.Icms00.IsNotNull())
                return icms.Icms00.orig;
            if (icms.Icms02.IsNotNull())
                return icms.Icms02.orig;
            if (icms.Icms10.IsNotNull())
                return icms.Icms10.orig;
            if (icms.Icms15.IsNotNull())
                return icms.Icms15.orig;
            if (icms.Icms20.IsNotNull())
                return icms.Icms20.orig;
            if (icms.Icms30.IsNotNull())
                return icms.Icms30.orig;
            if (icms.Icms40.IsNotNull())
                return icms.Icms40.orig;
            if (icms.Icms51.IsNotNull())
                return icms.Icms51.orig;
            if (icms.Icms53.IsNotNull())
                return icms.Icms53.orig;
            if (icms.Icms60.IsNotNull())
                return icms.Icms60.orig;
            if (icms.Icms61.IsNotNull())
                return icms.Icms61.orig;
            if (icms.Icms70.IsNotNull())
                return icms.Icms70.orig;
            if (icms.Icms90.IsNotNull())
                return icms.Icms90.orig;
            if (icms.IcmsPart.IsNotNull())
                return icms.IcmsPart.orig;

            if (icms.IcmsSN101.IsNotNull())
                return icms.IcmsSN101.orig;
            if (icms.IcmsSN102.IsNotNull())
                return icms.IcmsSN102.orig;
            if (icms.IcmsSN201.IsNotNull())
                return icms.IcmsSN201.orig;
            if (icms.IcmsSN202.IsNotNull())
                return icms.IcmsSN202.orig;
            if (icms.IcmsSN500.IsNotNull())
                return icms.IcmsSN500.orig;
            if (icms.IcmsST.IsNotNull())
                return icms.IcmsST.orig;
            if (icms.IcmsSN900.IsNotNull())
                return icms.IcmsSN900.orig;
            return null;
        }
    }
}
