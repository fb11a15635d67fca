/*
 * Models one sold item for XmlSerializer. cProd, cEAN, xProd and uCom pass incoming text through
 * HelperString before it is stored. Each decimal amount is an XmlIgnore property paired with a
 * string property that formats it in the invariant culture on write and parses it on read. A
 * getter that returns null makes XmlSerializer leave that element out, which is how zero amounts,
 * an empty cEAN and CEST are dropped. The VersaoLayoutXml constructor starts an empty obsFiscoDet
 * list; the parameterless one, which XmlSerializer calls, leaves it null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.I01
{
    [Serializable()]
    public class Prod
    {
        private readonly VersaoLayoutXml _versao;

        private string _cProd;

        private string _cEan;

        private string _xProd;

        private string _ncm;

        private string _uCom;

        /// <summary>
        /// indRegra defaults to "T" and is written as given; nothing here checks its value.
        /// </summary>
        [System.Xml.Serialization.XmlElement("indRegra")]
        public string indRegra { get; set; } = "T";

        public Prod()
        {

        }

        /// <summary>
        /// Use this constructor when building an item in code: the parameterless constructor leaves
        /// ObsFiscoDets null, so code that adds notes must either use this one or assign a list
        /// first.
        /// </summary>
        public Prod(VersaoLayoutXml versao)
        {
            _versao = versao;

            ObsFiscoDets = new List<ObsFiscoDet>();
        }

        [System.Xml.Serialization.XmlElement(ElementName = "cProd")]
        public string cProd
        {
            get
            {
                return _cProd;
            }

            set
            {
                // Every assignment goes through HelperString.CopiarTexto(value, 0, 60) before it
                // is stored, including the one XmlSerializer makes when reading.
                _cProd = HelperString.CopiarTexto(value, 0, 60);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string cEAN
        {
            get
            {
                return _cEan;
            }

            set
            {
                _cEan = HelperString.CopiarTexto(value, 0, 14);
            }
        }

        /// <summary>
        /// cEAN itself is XmlIgnore. This wrapper returns null for a null or empty value, so no
        /// cEAN element is written. Its setter routes through cEAN, so values read from XML get the
        /// same CopiarTexto(…, 0, 14) step.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "cEAN")]
        public string stringcEAN
        {
            get => !string.IsNullOrEmpty(cEAN) ? cEAN : null;
            set => cEAN = value;

        }

        [System.Xml.Serialization.XmlElement(ElementName = "xProd")]
        public string xProd
        {
            get
            {
                return _xProd;
            }

            set
            {
                // Deletes every ., /, (, ), º, ª, ¨ and -, then turns each | into a space. For
                // example, "Suco (1L) - Uva." becomes "Suco 1L  Uva", with the doubled space kept
                // after the trim below.
                string texto = Regex.Replace(value, "[./()ºª¨-]", string.Empty).Replace("|", " ");
                texto = texto.Trim().TrimStart().TrimEnd();

                // The helpers run innermost first: CopiarTexto with 0 and 120, then
                // RemoverCaracteresEspeciaisParaNfe, then RemoverAcentos.
                _xProd = HelperString.RemoverAcentos(HelperString.RemoverCaracteresEspeciaisParaNfe(HelperString.CopiarTexto(texto, 0, 120)));
            }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "NCM")]
        public string NCM
        {
            get
            {
                return _ncm;
            }

            set
            {
                _ncm = value;
            }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "CFOP")]
        public int CFOP { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "uCom")]
        public string uCom
        {
            get
            {
                return _uCom;
            }

            set
            {
                _uCom = HelperString.CopiarTexto(value, 0, 6);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal qCom { get; set; }
        /// <summary>
        /// Written with four decimals, so qCom 2.5 becomes "2.5000". Reading uses AllowDecimalPoint
        /// only, so text with a sign, a thousands separator or surrounding spaces throws
        /// FormatException; the same applies to every parse below.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "qCom")]
        public string stringQCom
        {
            get
            {
                return qCom.ToString("F4", CultureInfo.InvariantCulture);
            }
            set
            {
                qCom = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vUnCom { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "vUnCom")]
        public string stringVUnCom
        {
            get
            {
                // Three decimals here, so 3.14159 is written as "3.142".
                return vUnCom.ToString("F3", CultureInfo.InvariantCulture);
            }
            set
            {
                vUnCom = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vProd { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "vProd")]
        public string stringVProd
        {
            get
            {
                // A zero or negative vProd returns null, so the element is omitted.
                return vProd > 0 ? vProd.ToString("F2", CultureInfo.InvariantCulture) : null;
            }
            set
            {
                vProd = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vDesc { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "vDesc")]
        public string StringVDesc
        {
            get
            {
                // Unlike the neighbouring amounts, only exactly zero is omitted. A negative vDesc
                // is still written, e.g. -1.5 as "-1.50", and the setter's AllowDecimalPoint parse
                // rejects the leading minus sign.
                return vDesc != 0 ? vDesc.ToString("F2", CultureInfo.InvariantCulture) : null;
            }
            set
            {
                vDesc = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }


        [System.Xml.Serialization.XmlIgnore]
        public decimal vOutro { get; set; }
        /// <summary>
        /// vOutro, vItem, vRatDesc and vRatAcr all follow the vProd rule: two decimals, and omitted
        /// when zero or below.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "vOutro")]
        public string StringVOutro
        {
            get
            {
                return vOutro > 0 ? vOutro.ToString("F2", CultureInfo.InvariantCulture) : null;
            }
            set
            {
                vOutro = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vItem { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "vItem")]
        public string stringvItem
        {
            get
            {
                return vItem > 0 ? vItem.ToString("F2", CultureInfo.InvariantCulture) : null;
            }
            set
            {
                vItem = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vRatDesc { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "vRatDesc")]
        public string stringvRatDesc
        {
            get
            {
                return vRatDesc > 0 ? vRatDesc.ToString("F2", CultureInfo.InvariantCulture) : null;
            }
            set
            {
                vRatDesc = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vRatAcr { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "vRatAcr")]
        public string stringvRatAcr
        {
            get
            {
                return vRatAcr > 0 ? vRatAcr.ToString("F2", CultureInfo.InvariantCulture) : null;
            }
            set
            {
                vRatAcr = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }
        /// <summary>
        /// Each entry is written as its own obsFiscoDet element directly inside the item, with no
        /// wrapping list element.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "obsFiscoDet")]
        public List<ObsFiscoDet> ObsFiscoDets { get; set; }


        [System.Xml.Serialization.XmlIgnore]
        public int Cest { get; set; }

        /// <summary>
        /// The getter always returns null, so CEST is never written and Cest is filled only when
        /// reading. A null, empty or whitespace value leaves Cest unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "CEST")]
        public string stringCest
        {
            get => null;
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                    Cest = HelperString.ToInt(value);
            }
        }
    }
}
