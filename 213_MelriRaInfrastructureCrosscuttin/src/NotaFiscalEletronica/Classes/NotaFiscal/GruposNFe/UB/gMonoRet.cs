/*
 * Describes single-phase IBS/CBS withheld earlier: a retained taxable quantity plus, for each tax,
 * an ad rem rate and an amount. Every decimal is hidden from the serializer and exposed through a
 * string twin in invariant culture. Quantities use four decimals and the rest use two, and each
 * setter parses with only a decimal point allowed.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    public class gMonoRet
    {
        /// <summary>
        /// Quantidade tributável retida do IBS/CBS monofásico com alíquota ad rem
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal qBCMonoRet { get; set; }
        [XmlElementAttribute(ElementName = "qBCMonoRet")]
        public string stringqBCMonoRet
        {
            // Four places are kept for the quantity, so 10.25 is written as "10.2500".
            get { return qBCMonoRet.ToString("F4", CultureInfo.InvariantCulture); }
            set { qBCMonoRet = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Alíquota ad rem do IBS retido anteriormente     
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal adRemIBSRet { get; set; }
        [XmlElementAttribute(ElementName = "adRemIBSRet")]
        public string stringadRemIBSRet
        {
            // Two places are kept for the rate, so 0.567 is written as "0.57".
            get { return adRemIBSRet.ToString("F2", CultureInfo.InvariantCulture); }
            set { adRemIBSRet = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor do IBS Monofásico
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vIBSMonoRet { get; set; }
        [XmlElementAttribute(ElementName = "vIBSMonoRet")]
        public string stringvIBSMonoRet
        {
            get { return vIBSMonoRet.ToString("F2", CultureInfo.InvariantCulture); }
            // vIBSMonoRet is stored as set, and nothing here multiplies the quantity by the rate.
            // Any consistency between them is up to the code that fills this object.
            set { vIBSMonoRet = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Alíquota ad rem do CBS retido anteriormente        
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal adRemCBSRet { get; set; }
        [XmlElementAttribute(ElementName = "adRemCBSRet")]
        public string stringadRemCBSRet
        {
            get { return adRemCBSRet.ToString("F2", CultureInfo.InvariantCulture); }
            // The CBS rate and amount follow the same format as their IBS counterparts.
            set { adRemCBSRet = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor do CBS monofásico
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vCBSMonoRet { get; set; }
        [XmlElementAttribute(ElementName = "vCBSMonoRet")]
        public string stringvCBSMonoRet
        {
            get { return vCBSMonoRet.ToString("F2", CultureInfo.InvariantCulture); }
            // Malformed input, such as a leading minus or a comma separator, makes Decimal.Parse
            // throw FormatException.
            set { vCBSMonoRet = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }
    }
}
