/*
 * Maps an import declaration group to XML for XmlSerializer. Each DateTime and decimal sits behind
 * [XmlIgnore] and is exposed through a string twin that fixes the wire format: dates as yyyy-MM-dd
 * and money with two invariant decimals. During deserialization the string setters run and fill
 * the typed properties, so other code should read and write the typed members.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01
{
    public class DI
    {
        public DI()
        {
            // The list starts empty so callers can Add without a null check, and an empty list
            // produces no adi elements.
            adi = new List<adi>();
        }

        [XmlElement(ElementName = "nDI")]
        public string nDI { get; set; }

        [XmlIgnore]
        public System.DateTime dDI { get; set; }

        [XmlElement(ElementName = "dDI")]
        public string stringDDI
        {
            get
            {
                // Nothing checks for an empty date here, so an unset dDI still emits the DateTime
                // default, 0001-01-01.
                return dDI.ToString("yyyy-MM-dd");
            }
            set
            {
                // Parsing is handed to FormatoDataHora.FormatarData, with '-' passed as the
                // separator.
                this.dDI = FormatoDataHora.FormatarData(value, '-');
            }
        }

        [XmlElement(ElementName = "xLocDesemb")]
        public string xLocDesemb { get; set; }

        [XmlElement(ElementName = "UFDesemb")]
        public string UFDesemb { get; set; }

        [XmlIgnore]
        public System.DateTime dDesemb { get; set; }

        [XmlElement(ElementName = "dDesemb")]
        public string StringDDesemb
        {
            get
            {
                return dDesemb.ToString("yyyy-MM-dd");
            }
            set
            {
                this.dDesemb = FormatoDataHora.FormatarData(value, '-');
            }
        }

        /// <summary>
        /// An int has no null state, so this element is always written, and an unset value appears
        /// as "0"; tpIntermedio behaves the same.
        /// </summary>
        [XmlElement(ElementName = "tpViaTransp")]
        public int tpViaTransp { get; set; }

        [XmlIgnore]
        public decimal vAFRMM { get; set; }

        [XmlElement(ElementName = "vAFRMM")]
        public string stringVAFRMM
        {
            get
            {
                // Returning null for zero makes the serializer leave vAFRMM out, while 1234.5 is
                // written as "1234.50".
                if (vAFRMM == 0)
                    return null;
                return this.vAFRMM.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                // AllowDecimalPoint on its own rejects signs, surrounding spaces and thousands
                // separators, so "-1.00" or "1,234.00" throws FormatException, and a null value
                // throws ArgumentNullException.
                vAFRMM = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlElement(ElementName = "tpIntermedio")]
        public int tpIntermedio { get; set; }

        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement(ElementName = "CPF")]
        public string CPF { get; set; }

        [XmlElement(ElementName = "UFTerceiro")]
        public string UFTerceiro { get; set; }

        [XmlElement(ElementName = "cExportador")]
        public string cExportador { get; set; }

        [XmlElement(ElementName = "adi")]
        public List<adi> adi { get; set; }

    }
}
