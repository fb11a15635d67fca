/*
 * Describes single-phase IBS/CBS at the standard rate with a value retained earlier: a retained
 * quantity and, for each tax, an ad rem rate and an amount. Decimals are ignored by the serializer
 * and written through string twins in invariant culture, with four decimals for the quantity and
 * two for rates and amounts. Reading parses the same text back, allowing only a decimal point.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    public class gMonoReten
    {
        /// <summary>
        /// Quantidade tributável retida anteriormente do IBS/CBS monofásico com alíquota ad rem       
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal qBCMonoReten { get; set; }
        [XmlElementAttribute(ElementName = "qBCMonoReten")]
        public string stringqBCMonoReten
        {
            // F4 pads and rounds to four places, so 7m becomes "7.0000" and 0.123456 becomes
            // "0.1235".
            get { return qBCMonoReten.ToString("F4", CultureInfo.InvariantCulture); }
            set { qBCMonoReten = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Alíquota ad rem do IBS com retenção anterior
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal adRemIBSReten { get; set; }
        [XmlElementAttribute(ElementName = "adRemIBSReten")]
        public string stringadRemIBSReten
        {
            // Rates are rounded to two decimals; for example, 1.239 becomes "1.24".
            get { return adRemIBSReten.ToString("F2", CultureInfo.InvariantCulture); }
            set { adRemIBSReten = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor do IBS Monofásico Retido anteriormente        
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vIBSMonoReten { get; set; }
        [XmlElementAttribute(ElementName = "vIBSMonoReten")]
        public string stringvIBSMonoReten
        {
            get { return vIBSMonoReten.ToString("F2", CultureInfo.InvariantCulture); }
            // The amount is stored independently of qBCMonoReten and adRemIBSReten; nothing here
            // computes it from them.
            set { vIBSMonoReten = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Alíquota ad rem do CBS        
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal adRemCBSReten { get; set; }
        [XmlElementAttribute(ElementName = "adRemCBSReten")]
        public string stringadRemCBSReten
        {
            get { return adRemCBSReten.ToString("F2", CultureInfo.InvariantCulture); }
            // Every element here is written even when its value is 0, as "0.00".
            set { adRemCBSReten = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor do CBS Monofásico
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vCBSMonoReten { get; set; }
        [XmlElementAttribute(ElementName = "vCBSMonoReten")]
        public string stringvCBSMonoReten
        {
            get { return vCBSMonoReten.ToString("F2", CultureInfo.InvariantCulture); }
            // A sign, whitespace or thousands separator in the text throws FormatException.
            set { vCBSMonoReten = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }
    }
}
