/*
 * Represents the CST 90 OutraUF case, serialized as pRedBCOutraUF, vBCOutraUF, pICMSOutraUF and
 * vICMSOutraUF. The constructor fixes CST, so every instance, whether from Criar or from
 * XmlSerializer's parameterless construction, starts as "90". Values are set by chained Com calls
 * that return this object. The Dacte overrides at the end read the same four properties, which
 * keeps the XML and those values aligned.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.TiposICMS
{
    public class ICMSOutraUF : ICMSBasico
    {
        public ICMSOutraUF()
        {
            // This runs before any setter, so the default holds unless a caller or the serializer
            // assigns CST later.
            CST = "90";
        }

        [XmlIgnore] public decimal PercentualReducaoBaseCalculoOutraUf { get; set; }

        [XmlElement(ElementName = "pRedBCOutraUF")]
        public string stringpRedBcOutraUf
        {
            // Only an exact zero returns null, so the optional element is omitted; 12.5 is written
            // as "12.50".
            get => PercentualReducaoBaseCalculoOutraUf == 0 ? null : PercentualReducaoBaseCalculoOutraUf.ToString("F2", CultureInfo.InvariantCulture);
            // When pRedBCOutraUF is absent the property keeps its default of 0, which again hides
            // the element on output.
            set => PercentualReducaoBaseCalculoOutraUf = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        [XmlIgnore] public decimal ValorBaseCalculoOutraUf { get; set; }

        [XmlElement(ElementName = "vBCOutraUF")]
        public string stringvBcOutraUf
        {
            // Always written, as "0.00" for a zero base, because this getter has no null branch.
            get => ValorBaseCalculoOutraUf.ToString("F2", CultureInfo.InvariantCulture);
            set => ValorBaseCalculoOutraUf = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        [XmlIgnore] public decimal PercentualIcmsOutraUf { get; set; }

        [XmlElement(ElementName = "pICMSOutraUF")]
        public string stringpIcmsOutraUf
        {
            get => PercentualIcmsOutraUf.ToString("F2", CultureInfo.InvariantCulture);
            set => PercentualIcmsOutraUf = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        [XmlIgnore] public decimal ValorIcmsOutraUf { get; set; }

        [XmlElement(ElementName = "vICMSOutraUF")]
        public string stringvIcmsOutraUf
        {
            get => ValorIcmsOutraUf.ToString("F2", CultureInfo.InvariantCulture);
            set => ValorIcmsOutraUf = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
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

        /// <summary>
        /// Fixed text for the Dacte that does not read CST, so changing CST after construction
        /// leaves this description at 90.
        /// </summary>
        [XmlIgnore] public override string DescricaoCSTDacte => "90 - ICMS Outra UF";

        [XmlIgnore] public override decimal ValorBaseCalculoDacte => ValorBaseCalculoOutraUf;

        [XmlIgnore] public override decimal AliquotaIcmsDacte => PercentualIcmsOutraUf;

        [XmlIgnore] public override decimal ValorIcmsDacte => ValorIcmsOutraUf;

        /// <summary>
        /// Reports the stored reduction, so 0 here also means the element was left out of the XML.
        /// </summary>
        [XmlIgnore] public override decimal PercentualReducaoBaseCalculoDacte => PercentualReducaoBaseCalculoOutraUf;
    }
}
