/*
 * Groups a document's tax data for XML: the ICMS wrapper, total taxes, free text for the tax
 * authority, the ICMSUFFim and IBSCBS groups, and an optional document total. Values are set
 * through Criar and the chained Com methods.
 */
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos
{
    public class Imp
    {
        [XmlElement(ElementName = "ICMS")]
        public ICMS ICMS { get; set; }
        [XmlIgnore]
        public decimal ValorTotalTributos { get; set; }
        [XmlIgnore]
        public decimal? ValorTotalDfe { get; set; }

        [XmlElement(ElementName = "vTotTrib")]
        public string stringVTotTrib
        {
            // vTotTrib is always written, as "0.00" when nothing was set.
            get { return ValorTotalTributos.ToString("F2", CultureInfo.InvariantCulture); }
            set { ValorTotalTributos = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlElement(ElementName = "infAdFisco")]
        public string InformacaoAdicionalFisco { get; set; }

        [XmlElement(ElementName = "ICMSUFFim")]
        public ICMSUFFim ICMSUFFim { get; set; }

        [XmlElement(ElementName = "IBSCBS")]
        public IBSCBS IBSCBS { get; set; }

        [XmlElement(ElementName = "vTotDFe")]
        public string stringvTotDFe
        {
            // A null ValorTotalDfe yields null, so the vTotDFe element is left out. A value of 350
            // becomes "350.00".
            get { return ValorTotalDfe != null ? ValorTotalDfe?.ToString("F2", CultureInfo.InvariantCulture) : null; }
            // The setter runs only when vTotDFe is present, so an absent element leaves the value
            // null. Text with a sign or whitespace makes decimal.Parse throw.
            set { ValorTotalDfe = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        public static Imp Criar()
        {
            return new Imp();
        }

        public Imp ComICMS(ICMS icms)
        {
            this.ICMS = icms;
            return this;
        }

        public Imp ComValorTotalTributos(decimal valorTotalTributos)
        {
            ValorTotalTributos = valorTotalTributos;
            return this;
        }

        public Imp ComValorTotalDfe(decimal? valorTotalDfe)
        {
            ValorTotalDfe = valorTotalDfe;
            return this;
        }

        public Imp ComInformacaoAdicionalFisco(string informacaoAdicionalFisco)
        {
            // Cleans the text in a fixed order: LimparEspacos, then
            // RemoverCaracteresEspeciaisParaNfe, then RemoverAcentos with false, then Trim.
            // IsEmptyUseNull is applied last, to the trimmed result.
            InformacaoAdicionalFisco = HelperString.IsEmptyUseNull(HelperString.RemoverAcentos(HelperString.RemoverCaracteresEspeciaisParaNfe(HelperString.LimparEspacos(informacaoAdicionalFisco)), false).Trim());
            return this;
        }

        public Imp ComICMSUFFim(ICMSUFFim icmsUFFim)
        {
            this.ICMSUFFim = icmsUFFim;
            return this;
        }

        public Imp ComIBSCBS(IBSCBS iBSCBS)
        {
            this.IBSCBS = iBSCBS;
            return this;
        }
    }
}
