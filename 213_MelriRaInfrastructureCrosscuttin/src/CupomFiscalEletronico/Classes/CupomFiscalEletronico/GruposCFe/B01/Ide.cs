/*
 * Holds the identification group of a coupon. Each numeric or date field is stored typed under
 * XmlIgnore and serialized through a string twin. Getters return null for zero, negative or
 * DateTime.MinValue values, so the element is omitted. Setters parse text back using HelperString
 * helpers. CNPJ is normalized on every assignment, including the default the constructor seeds.
 * The caixa number is the one field always written.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.B01
{
    public class Ide
    {
        private string _cnpj;
        public Ide()
        {
            // Goes through the CNPJ setter, so this default receives the same normalization as any
            // assigned value.
            CNPJ = "11222333000181";
        }

        [XmlIgnore]
        public int cUF { get; set; }

        [XmlElement(ElementName = "cUF")]
        public string stringCUF
        {
            get
            {
                if (cUF <= 0)
                {
                    return null;
                }

                // Two digits with a leading zero, e.g. 5 becomes "05".
                return cUF.ToString("00");
            }
            set
            {
                cUF = HelperString.ToInt(value);
            }
        }

        [XmlElement(ElementName = "cNF")]
        public string cNF { get; set; }

        [XmlElement(ElementName = "mod")]
        public string mod { get; set; }

        [XmlElement(ElementName = "nserieSAT")]
        public string nserieSAT { get; set; }

        [XmlIgnore]
        public int nCFe { get; set; }

        [XmlElement(ElementName = "nCFe")]
        public string stringNCFe
        {
            get
            {
                if (nCFe <= 0)
                {
                    return null;
                }

                // Padded to six digits, e.g. 42 becomes "000042".
                return nCFe.ToString("000000");
            }
            set
            {
                nCFe = HelperString.ToInt(value);
            }
        }

        [XmlIgnore]
        public DateTime dEmi { get; set; }

        [XmlElement(ElementName = "dEmi")]
        public string stringDEmi
        {
            get
            {
                if (dEmi == DateTime.MinValue)
                {
                    return null;
                }

                return dEmi.ToString("yyyyMMdd");
            }
            set
            {
                // Non-digits are stripped first, so separators are ignored. The remaining digits
                // are read as year (positions 0-4), month (4-6) and day (6-8). If the parts do not
                // form a valid date, the DateTime constructor throws ArgumentOutOfRangeException.
                string aux = HelperString.ApenasNumeros(value);
                dEmi = new DateTime(
                    HelperString.ToInt(HelperString.CopiarTexto(aux, 0, 4, true)),
                    HelperString.ToInt(HelperString.CopiarTexto(aux, 4, 2, true)),
                    HelperString.ToInt(HelperString.CopiarTexto(aux, 6, 2, true)));
            }
        }

        [XmlIgnore]
        public DateTime hEmi { get; set; }

        [XmlElement(ElementName = "hEmi")]
        public string stringHEmi
        {
            get
            {
                if (hEmi == DateTime.MinValue)
                {
                    return null;
                }

                return hEmi.ToString("HHmmss");
            }
            set
            {
                string aux = HelperString.ApenasNumeros(value);
                // Hours, minutes and seconds come from digit positions 0-2, 2-4 and 4-6 on day
                // 1/1/1, e.g. "14:05:09" gives 14, 5, 9. A parsed "000000" equals
                // DateTime.MinValue, so the getter then writes null.
                hEmi = new DateTime(1, 1, 1,
                    HelperString.ToInt(HelperString.CopiarTexto(aux, 0, 2, true)),
                    HelperString.ToInt(HelperString.CopiarTexto(aux, 2, 2, true)),
                    HelperString.ToInt(HelperString.CopiarTexto(aux, 4, 2, true)));
            }
        }

        [XmlIgnore]
        public int cDV { get; set; }

        [XmlElement(ElementName = "cDV")]
        public string stringCDV
        {
            get
            {
                if (cDV <= 0)
                {
                    return null;
                }

                // Written without padding.
                return cDV.ToString();
            }
            set
            {
                cDV = HelperString.ToInt(value);
            }
        }

        [XmlIgnore]
        public int tpAmb { get; set; }

        [XmlElement(ElementName = "tpAmb")]
        public string stringTpAmb
        {
            get
            {
                if (tpAmb <= 0)
                {
                    return null;
                }

                return tpAmb.ToString();
            }
            set
            {
                tpAmb = HelperString.ToInt(value);
            }
        }

        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ
        {
            get
            {
                return _cnpj;
            }
            set
            {
                // Passed through RemoveCaracteresAlfanumerico and then CopiarTexto limited to 14
                // characters, so the stored text never exceeds 14.
                _cnpj = HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(value), 0, 14, true);
            }
        }

        [XmlElement(ElementName = "signAC")]
        public string signAC { get; set; }

        [XmlElement(ElementName = "assinaturaQRCODE")]
        public string assinaturaQRCODE { get; set; }

        [XmlIgnore]
        public int NumeroCaixa { get; set; }

        [XmlElement(ElementName = "numeroCaixa")]
        public string stringNumeroCaixa
        {
            get
            {
                // Unlike the other fields, there is no null case: 0 is written as "000" and 7 as
                // "007".
                return NumeroCaixa.ToString("000");
            }
            set
            {
                // int.Parse throws FormatException on non-numeric text and ArgumentNullException
                // on null.
                NumeroCaixa = int.Parse(value);
            }
        }
    }
}
