/*
 * Records credit-reversal amounts for IBS and CBS side by side. Each decimal is ignored by the
 * serializer and emitted through a string twin in invariant two-decimal form.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    public class gEstornoCred
    {
        /// <summary>
        /// Valor do estorno de crédito relativo ao IBS
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vIBSEstCred { get; set; }
        [XmlElementAttribute(ElementName = "vIBSEstCred")]
        public string stringvIBSEstCred
        {
            // Both values are always written, even at zero as "0.00"; unlike getters that return
            // null, nothing here drops the element.
            get { return vIBSEstCred.ToString("F2", CultureInfo.InvariantCulture); }
            set { vIBSEstCred = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor do estorno de crédito relativo ao CBS
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vCBSEstCred { get; set; }
        [XmlElementAttribute(ElementName = "vCBSEstCred")]
        public string stringvCBSEstCred
        {
            get { return vCBSEstCred.ToString("F2", CultureInfo.InvariantCulture); }
            // Input accepts only digits and one decimal point.
            set { vCBSEstCred = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }
    }
}
