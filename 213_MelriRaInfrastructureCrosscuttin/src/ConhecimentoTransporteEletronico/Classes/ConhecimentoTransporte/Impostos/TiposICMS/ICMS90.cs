/*
 * Models the CST "90" group: pRedBC, vBC, pICMS, vICMS and vCred are written after CST in
 * declaration order. Each comes from an XmlIgnore decimal through a string twin using the
 * invariant culture and two decimals. pRedBC is the one optional element and is dropped when its
 * value is zero; the others are always written. The Dacte overrides expose the reduction, base,
 * rate and value, while ValorCredito is serialized only. Criar and the Com... methods fill one
 * instance and return it as ICMS90.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.TiposICMS
{
    public class ICMS90 : ICMSBasico
    {
        public ICMS90()
        {
            CST = "90";
        }

        [XmlIgnore]
        public decimal PercentualReducaoBaseCalculo { get; set; }

        [XmlElement(ElementName = "pRedBC")]
        public string stringpRedBC
        {
            // Returning null makes XmlSerializer omit pRedBC, so 0 writes no element while 10
            // writes "10.00". Reading XML without pRedBC leaves the property at 0.
            get => PercentualReducaoBaseCalculo == 0 ? null : PercentualReducaoBaseCalculo.ToString("F2", CultureInfo.InvariantCulture);
            // Accepts only digits and a decimal point; a sign or spaces make decimal.Parse throw
            // FormatException.
            set => PercentualReducaoBaseCalculo = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        [XmlIgnore]
        public override decimal ValorBaseCalculoDacte => ValorBaseCalculo;

        [XmlIgnore]
        public decimal ValorBaseCalculo { get; set; }

        [XmlElement(ElementName = "vBC")]
        public string stringvBC
        {
            get => ValorBaseCalculo.ToString("F2", CultureInfo.InvariantCulture);
            set => ValorBaseCalculo = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        [XmlIgnore]
        public override decimal AliquotaIcmsDacte => PercentualIcms;

        [XmlIgnore]
        public decimal PercentualIcms { get; set; }

        [XmlElement(ElementName = "pICMS")]
        public string stringpICMS
        {
            get => PercentualIcms.ToString("F2", CultureInfo.InvariantCulture);
            set => PercentualIcms = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        [XmlIgnore]
        public override decimal ValorIcmsDacte => ValorIcms;

        [XmlIgnore]
        public decimal ValorIcms { get; set; }

        [XmlElement(ElementName = "vICMS")]
        public string stringvICMS
        {
            get => ValorIcms.ToString("F2", CultureInfo.InvariantCulture);
            set => ValorIcms = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Declared last, so vCred is the final element; it has no Dacte counterpart.
        /// </summary>
        [XmlIgnore]
        public decimal ValorCredito { get; set; }

        [XmlElement(ElementName = "vCred")]
        public string stringvCred
        {
            get => ValorCredito.ToString("F2", CultureInfo.InvariantCulture);
            set => ValorCredito = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        public static ICMS90 Criar()
        {
            return new ICMS90();
        }

        public ICMS90 ComPercentualReducaoBaseCalculo(decimal percentualReducaoBaseCalculo)
        {
            PercentualReducaoBaseCalculo = percentualReducaoBaseCalculo;
            return this;
        }

        public ICMS90 ComValorCredito(decimal valorCredito)
        {
            ValorCredito = valorCredito;
            return this;
        }

        public ICMS90 ComValorBaseCalculo(decimal valorBaseCalculo)
        {
            ValorBaseCalculo = valorBaseCalculo;
            return this;
        }

        public ICMS90 ComPercentualIcms(decimal percentualIcms)
        {
            PercentualIcms = percentualIcms;
            return this;
        }

        public ICMS90 ComValorIcms(decimal valorIcms)
        {
            ValorIcms = valorIcms;
            return this;
        }

        [System.Xml.Serialization.XmlIgnore]
        public override string DescricaoCSTDacte => "90 - ICMS outros";

        /// <summary>
        /// Passes the raw reduction, so the Dacte value is 0 both when the reduction was set to 0
        /// and when pRedBC was absent from parsed XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override decimal PercentualReducaoBaseCalculoDacte => PercentualReducaoBaseCalculo;
    }
}
