/*
 * Models the OutraUF ICMS group: pRedBCOutraUF, vBCOutraUF, pICMSOutraUF and vICMSOutraUF follow
 * CST in declaration order. Each is kept as an XmlIgnore decimal and written through a string twin
 * in invariant two-decimal form. Only the reduction is optional, and it is dropped at zero. The
 * Dacte overrides map straight to these four values. Criar and the Com... methods fill one
 * instance and return it as ICMSOutraUF.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.TiposICMS
{
    public class ICMSOutraUF : ICMSBasico
    {
        public ICMSOutraUF()
        {
            // Shares CST "90" with ICMS90 and ICMSSN, so CST alone cannot tell them apart; the
            // type and DescricaoCSTDacte differ.
            CST = "90";
        }

        [XmlIgnore]
        public decimal PercentualReducaoBaseCalculoOutraUf { get; set; }

        [XmlElement(ElementName = "pRedBCOutraUF")]
        public string stringpRedBcOutraUf
        {
            // A zero reduction returns null and XmlSerializer omits pRedBCOutraUF; e.g. 0 writes
            // nothing and 20 writes "20.00".
            get => PercentualReducaoBaseCalculoOutraUf == 0 ? null : PercentualReducaoBaseCalculoOutraUf.ToString("F2", CultureInfo.InvariantCulture);
            // Runs only when the element is present. Absent XML leaves the property at 0, which
            // the getter again turns into no element, so a zero reduction round-trips.
            set => PercentualReducaoBaseCalculoOutraUf = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        [XmlIgnore]
        public decimal ValorBaseCalculoOutraUf { get; set; }

        [XmlElement(ElementName = "vBCOutraUF")]
        public string stringvBcOutraUf
        {
            // Always written, even at 0 as "0.00", unlike the reduction.
            get => ValorBaseCalculoOutraUf.ToString("F2", CultureInfo.InvariantCulture);
            set => ValorBaseCalculoOutraUf = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        [XmlIgnore]
        public decimal PercentualIcmsOutraUf { get; set; }

        [XmlElement(ElementName = "pICMSOutraUF")]
        public string stringpIcmsOutraUf
        {
            get => PercentualIcmsOutraUf.ToString("F2", CultureInfo.InvariantCulture);
            set => PercentualIcmsOutraUf = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        [XmlIgnore]
        public decimal ValorIcmsOutraUf { get; set; }

        [XmlElement(ElementName = "vICMSOutraUF")]
        public string stringvIcmsOutraUf
        {
            get => ValorIcmsOutraUf.ToString("F2", CultureInfo.InvariantCulture);
            set => ValorIcmsOutraUf = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        public static ICMSOutraUF Criar()
        {
            return new ICMSOutraUF();
        }

        public ICMSOutraUF ComPercentualReducaoBaseCalculoOutraUf(decimal percentualReducaoBaseCalculoOutraUf)
        {
            PercentualReducaoBaseCalculoOutraUf = percentualReducaoBaseCalculoOutraUf;
            return this;
        }

        public ICMSOutraUF ComValorBaseCalculoOutraUf(decimal valorBaseCalculoOutraUf)
        {
            ValorBaseCalculoOutraUf = valorBaseCalculoOutraUf;
            return this;
        }

        public ICMSOutraUF ComPercentualIcmsOutraUf(decimal percentualIcmsOutraUf)
        {
            PercentualIcmsOutraUf = percentualIcmsOutraUf;
            return this;
        }

        public ICMSOutraUF ComValorIcmsOutraUf(decimal valorIcmsOutraUf)
        {
            ValorIcmsOutraUf = valorIcmsOutraUf;
            return this;
        }

        [System.Xml.Serialization.XmlIgnore]
        public override string DescricaoCSTDacte => "90 - ICMS Outra UF";

        [System.Xml.Serialization.XmlIgnore]
        public override decimal ValorBaseCalculoDacte => ValorBaseCalculoOutraUf;

        [System.Xml.Serialization.XmlIgnore]
        public override decimal AliquotaIcmsDacte => PercentualIcmsOutraUf;

        [System.Xml.Serialization.XmlIgnore]
        public override decimal ValorIcmsDacte => ValorIcmsOutraUf;

        /// <summary>
        /// Zero here means either that no reduction was set or that parsed XML had no
        /// pRedBCOutraUF.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override decimal PercentualReducaoBaseCalculoDacte => PercentualReducaoBaseCalculoOutraUf;
    }
}
