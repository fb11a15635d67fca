/*
 * Builds the tax group of one item. Once past its guard, each Setar method replaces one child
 * group and fills at most one of its subgroups, chosen by the code it receives. XmlSerializer
 * writes only the child groups that are not null. SetarICMS and SetarISSQN check the same
 * isServico flag in opposite ways, so calling both with one value yields an ICMS group or an ISSQN
 * group, not both. SetarPIS and SetarCOFINS share one code-to-subgroup mapping and turn a
 * percentage into a fraction before storing it.
 */
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Q01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.S01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.T01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.U01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.R01;
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.M01
{
    public class Imposto
    {
        /// <summary>
        /// vItem12741 is always written with two decimals, so 0 becomes "0.00".
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public decimal vItem12741 { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "vItem12741")]
        public string stringvItem12741
        {
            get
            {
                return vItem12741.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                vItem12741 = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "ISSQN")]
        public ISSQN ISSQN { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "ICMS")]
        public ICMS ICMS { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "PIS")]
        public PIS PIS { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "PISST")]
        public PISST PISST { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "COFINS")]
        public COFINS COFINS { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "COFINSST")]
        public COFINSST COFINSST { get; set; }

        public void SetarICMS(int codigoCstCsosn, int origemMercadoria, decimal percentual, bool isServico)
        {
            // For services nothing is touched, so an ICMS set by an earlier call stays in place.
            if (isServico)
                return;

            // A fresh ICMS is created even when no case below matches. A code such as 10 leaves
            // all four subgroups null and produces an empty ICMS element on write.
            ICMS = new ICMS();

            switch (codigoCstCsosn)
            {
                // The literals 00 and 02 are plain ints, so they match 0 and 2. percentual is
                // stored in pICMS unchanged, unlike in SetarPIS and SetarCOFINS, which divide it
                // by 100.
                case 00:
                case 20:
                case 90:
                    ICMS.Icms00 = new ICMS00
                    {
                        Orig = origemMercadoria,
                        CST = codigoCstCsosn,
                        pICMS = percentual
                    };
                    break;

                case 02:
                case 15:
                case 40:
                case 41:
                case 53:
                case 60:
                case 61:
                    // Only CST is set here; Orig stays at the ICMS40 constructor default of 0
                    // whatever origemMercadoria is.
                    ICMS.Icms40 = new ICMS40
                    {
                        CST = codigoCstCsosn
                    };
                    break;

                // Codes from 102 upward go into the CSOSN subgroups, which write the code with
                // three digits.
                case 102:
                case 300:
                case 400:
                case 500:
                    ICMS.IcmsSN102 = new ICMSSN102
                    {
                        Orig = origemMercadoria,
                        CSOSN = codigoCstCsosn
                    };
                    break;

                case 900:
                    ICMS.IcmsSN900 = new ICMSSN900
                    {
                        Orig = origemMercadoria,
                        CSOSN = codigoCstCsosn,
                        pICMS = percentual
                    };
                    break;
            }
        }

        /// <summary>
        /// Replaces PIS on every call, so a second call discards the previous subgroup. Because of
        /// the default branch, any code outside the listed ones still produces a subgroup.
        /// </summary>
        public void SetarPIS(int codigoCst, decimal valorBaseCalculo, decimal quantidade, decimal valorUnidade, decimal percentual)
        {
            PIS = new PIS();

            switch (codigoCst)
            {
                case 01:
                case 02:
                case 05:
                    // percentual is read as a percentage: 1.65 becomes 0.0165, and zero or a
                    // negative value becomes 0.
                    PIS.PISAliq = new PISAliq
                    {
                        CST = codigoCst,
                        vBC = valorBaseCalculo,
                        pPIS = percentual > 0 ? percentual / 100 : 0
                    };
                    break;

                case 03:
                    // Only the quantity and the per-unit value are used for this code; the base
                    // and the percentage are not.
                    PIS.PISQtde = new PISQtde
                    {
                        CST = codigoCst,
                        qBCProd = quantidade,
                        vAliqProd = valorUnidade
                    };
                    break;

                case 4:
                case 6:
                case 7:
                case 8:
                case 9:
                    PIS.PISNT = new PISNT
                    {
                        CST = codigoCst
                    };
                    break;

                case 49:
                    PIS.PISSN = new PISSN
                    {
                        CST = codigoCst
                    };
                    break;

                // Any other code, e.g. 99, lands in PISOutr with only the base and the fraction.
                // Its qBCProd and vAliqProd therefore stay 0, and PISOutr omits both elements.
                default:
                    PIS.PISOutr = new PISOutr
                    {
                        CST = codigoCst,
                        vBC = valorBaseCalculo,
                        pPIS = percentual > 0 ? percentual / 100 : 0
                    };
                    break;
            }

        }

        /// <summary>
        /// Applies the same code mapping and percentage-to-fraction rule as SetarPIS, to the COFINS
        /// group.
        /// </summary>
        public void SetarCOFINS(int codigoCst, decimal valorBaseCalculo, decimal quantidade, decimal valorUnidade, decimal percentual)
        {
            COFINS = new COFINS();

            switch (codigoCst)
            {
                case 01:
                case 02:
                case 05:
                    COFINS.COFINSAliq = new COFINSAliq
                    {
                        CST = codigoCst,
                        vBC = valorBaseCalculo,
                        pCOFINS = percentual > 0 ? percentual / 100 : 0
                    };
                    break;

                case 03:
                    COFINS.COFINSQtde = new COFINSQtde
                    {
                        CST = codigoCst,
                        qBCProd = quantidade,
                        vAliqProd = valorUnidade
                    };
                    break;

                case 4:
                case 6:
                case 7:
                case 8:
                case 9:
                    COFINS.COFINSNT = new COFINSNT
                    {
                        CST = codigoCst
                    };
                    break;

                case 49:
                    COFINS.COFINSSN = new COFINSSN
                    {
                        CST = codigoCst
                    };
                    break;

                default:
                    COFINS.COFINSOutr = new COFINSOutr
                    {
                        CST = codigoCst,
                        vBC = valorBaseCalculo,
                        pCOFINS = percentual > 0 ? percentual / 100 : 0
                    };
                    break;
            }

        }

        /// <summary>
        /// Runs only for services and replaces ISSQN. It always writes the constants vDeducaoIssqn
        /// 0, cNatOp 1 and indIncFisc 2, together with the given aliquota and municipality code.
        /// </summary>
        public void SetarISSQN(decimal valorDeducao, decimal aliquota, int codigoMunicipioOcorrencia, string codigoAtividade, int naturezaOperacao, int indicadorIncentivo, bool isServico)
        {
            if (!isServico)
                return;

            // A null, empty or non-numeric activity code leaves the number at 0, because the
            // return value is not checked.
            int.TryParse(codigoAtividade, out int codigoAtividadeNumero);
            // Pads to at least four digits: "7" gives "0007", "1401" stays "1401", and 12345 stays
            // five digits.
            string codigoListaServico = codigoAtividadeNumero.ToString("0000");

            ISSQN = new ISSQN
            {
                vDeducaoIssqn = 0M,
                vAliq = aliquota,
                cMunFG = codigoMunicipioOcorrencia,
                cNatOp = 1,
                indIncFisc = 2,
            };

            // This test uses the original string, so a non-numeric but non-empty code still sets
            // cListServ, built from "0000".
            if (!string.IsNullOrEmpty(codigoAtividade))
            {
                // Built from CopiarTexto(…, 0, 2) and CopiarTexto(…, 2, 3) of the padded digits,
                // joined with a dot.
                ISSQN.cListServ = string.Concat(Infrastructure.Crosscutting.Helper.HelperString.CopiarTexto(codigoListaServico, 0, 2), ".", Infrastructure.Crosscutting.Helper.HelperString.CopiarTexto(codigoListaServico, 2, 3));
            }

        }
    }
}
