/*
 * Carries a CBS presumed credit's percentage, value and suspensive-condition value. Each decimal
 * is serialized only through its string twin, written with two decimals in invariant culture so
 * the separator is always a point.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    public class gCBSCredPres
    {
        /// <summary>
        /// Percentual do Crédito presumido
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal pCredPres { get; set; }
        [XmlElementAttribute(ElementName = "pCredPres")]
        public string stringpCredPres
        {
            // F2 rounds to two places, so 3.456 is written as "3.46" and read back as 3.46, not
            // the original value.
            get { return pCredPres.ToString("F2", CultureInfo.InvariantCulture); }
            set { pCredPres = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor do Crédito Presumido
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vCredPres { get; set; }
        [XmlElementAttribute(ElementName = "vCredPres")]
        public string stringvCredPres
        {
            get { return vCredPres.ToString("F2", CultureInfo.InvariantCulture); }
            set { vCredPres = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor do Crédito Presumido efetivo em condição suspensiva
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vCredPresCondSus { get; set; }
        [XmlElementAttribute(ElementName = "vCredPresCondSus")]
        public string stringvCredPresCondSus
        {
            // Zero or a negative value yields null, which makes the serializer omit
            // vCredPresCondSus. When the element is absent on read, the setter is not called and
            // the value stays 0.
            get { return this.vCredPresCondSus > 0 ? vCredPresCondSus.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { vCredPresCondSus = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }
    }
}
