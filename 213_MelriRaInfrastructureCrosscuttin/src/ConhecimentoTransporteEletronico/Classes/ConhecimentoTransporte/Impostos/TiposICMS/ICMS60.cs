/*
 * Models the CST "60" group, with vBCSTRet, vICMSSTRet, pICMSSTRet and vCred written after CST in
 * declaration order. Each value comes from an XmlIgnore decimal through an invariant two-decimal
 * string twin. The Dacte overrides show the retained base, rate and value, while ValorCredito is
 * only serialized and never reaches them. Criar and the Com... methods set fields on one instance
 * and return it for chaining.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.TiposICMS
{
    public class ICMS60 : ICMSBasico
    {
        public ICMS60()
        {
            CST = "60";
        }

        [XmlIgnore]
        public decimal ValorBaseCalculoSTRetido { get; set; }

        [XmlElement(ElementName = "vBCSTRet")]
        public string stringvBCSTRet
        {
            // All four amounts are always written, even when zero, e.g. 0 becomes "0.00".
            get => ValorBaseCalculoSTRetido.ToString("F2", CultureInfo.InvariantCulture);
            set => ValorBaseCalculoSTRetido = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        [XmlIgnore]
        public decimal ValorIcmsSTRetido { get; set; }

        [XmlElement(ElementName = "vICMSSTRet")]
        public string stringvICMSSTRet
        {
            get => ValorIcmsSTRetido.ToString("F2", CultureInfo.InvariantCulture);
            set => ValorIcmsSTRetido = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Declared after ValorIcmsSTRetido, so pICMSSTRet follows vICMSSTRet in the XML; moving
        /// these properties changes the element order.
        /// </summary>
        [XmlIgnore]
        public decimal PercentualIcmsSTRetido { get; set; }

        [XmlElement(ElementName = "pICMSSTRet")]
        public string stringpICMSSTRet
        {
            get => PercentualIcmsSTRetido.ToString("F2", CultureInfo.InvariantCulture);
            set => PercentualIcmsSTRetido = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        [XmlIgnore]
        public decimal ValorCredito { get; set; }

        [XmlElement(ElementName = "vCred")]
        public string stringvCred
        {
            get => ValorCredito.ToString("F2", CultureInfo.InvariantCulture);
            set => ValorCredito = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        public static ICMS60 Criar()
        {
            return new ICMS60();
        }

        public ICMS60 ComValorBaseCalculoSTRetido(decimal valorBaseCalculoSTRetido)
        {
            ValorBaseCalculoSTRetido = valorBaseCalculoSTRetido;
            return this;
        }

        /// <summary>
        /// Only stores the value. Nothing here checks it against base times rate, e.g. a base of
        /// 100.00 at 18.00 percent is not forced to give 18.00.
        /// </summary>
        public ICMS60 ComValorIcmsSTRetido(decimal valorIcmsSTRetigo)
        {
            ValorIcmsSTRetido = valorIcmsSTRetigo;
            return this;
        }

        public ICMS60 ComPercentualIcmsSTRetido(decimal percentualIcmsSTRetido)
        {
            PercentualIcmsSTRetido = percentualIcmsSTRetido;
            return this;
        }

        public ICMS60 ComValorCredito(decimal valorCredito)
        {
            ValorCredito = valorCredito;
            return this;
        }

        [System.Xml.Serialization.XmlIgnore]
        public override string DescricaoCSTDacte => "60 - ICMS cobrado por substituição tributária";

        /// <summary>
        /// The Dacte base, rate and value all come from the retained ST fields, and the reduction
        /// is fixed at zero.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override decimal ValorBaseCalculoDacte => ValorBaseCalculoSTRetido;

        [System.Xml.Serialization.XmlIgnore]
        public override decimal AliquotaIcmsDacte => PercentualIcmsSTRetido;

        [System.Xml.Serialization.XmlIgnore]
        public override decimal ValorIcmsDacte => ValorIcmsSTRetido;

        [System.Xml.Serialization.XmlIgnore]
        public override decimal PercentualReducaoBaseCalculoDacte => 0;
    }
}
