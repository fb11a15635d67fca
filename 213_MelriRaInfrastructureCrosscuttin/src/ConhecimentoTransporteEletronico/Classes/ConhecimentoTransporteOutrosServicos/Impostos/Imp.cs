/*
 * Groups the document's tax data for XML: the ICMS block, total tax, total document value,
 * additional text for the tax authority, the UF-end group, federal taxes and the IBSCBS block. It
 * is built with Criar plus chained Com methods, each of which sets one member and returns the same
 * instance. Decimal totals reach the serializer as two-decimal invariant strings.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos
{
    public class Imp
    {
        [XmlElement(ElementName = "ICMS")]
        public ICMS ICMS { get; set; }

        [XmlIgnore]
        public decimal ValorTotalTributos { get; set; }

        [XmlElement(ElementName = "vTotTrib")]
        public string stringVTotTrib
        {
            get { return ValorTotalTributos.ToString("F2", CultureInfo.InvariantCulture); }
            set { ValorTotalTributos = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Nullable so that the vTotDFe element can be left out entirely.
        /// </summary>
        [XmlIgnore]
        public decimal? ValorTotalDfe { get; set; }

        [XmlElement(ElementName = "infAdFisco")]
        public string InformacaoAdicionalFisco { get; set; }

        [XmlElement(ElementName = "ICMSUFFim")]
        public ICMSUFFim ICMSUFFim { get; set; }

        [XmlElement(ElementName = "infTribFed")]
        public InfTribFed InformacoesTributosFederais { get; set; }

        [XmlElement(ElementName = "IBSCBS")]
        public IBSCBS IBSCBS { get; set; }

        [XmlElement(ElementName = "vTotDFe")]
        public string stringvTotDFe
        {
            // With no value the getter yields null, and XmlSerializer writes no element for a null
            // string; 250m is written as "250.00".
            get { return ValorTotalDfe?.ToString("F2", CultureInfo.InvariantCulture); }
            set { ValorTotalDfe = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        public static Imp Criar()
        {
            return new Imp();
        }

        public Imp ComICMS(ICMS icms)
        {
            ICMS = icms;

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
        
        /// <summary>
        /// The helper steps run in this order, and Trim comes before IsEmptyUseNull. So text that
        /// is left with only spaces reaches that last step already empty.
        /// </summary>
        public Imp ComInformacaoAdicionalFisco(string informacaoAdicionalFisco)
        {
            InformacaoAdicionalFisco = HelperString
                .LimparEspacos(informacaoAdicionalFisco)
                .RemoverCaracteresEspeciaisParaNfe()
                .RemoverAcentos(false)
                .Trim()
                .IsEmptyUseNull();

            return this;
        }

        public Imp ComICMSUFFim(ICMSUFFim icmsUFFim)
        {
            ICMSUFFim = icmsUFFim;

            return this;
        }

        public Imp ComInformacoesTributacaoFederal(InfTribFed informacoesTributacaoFederal)
        {
            InformacoesTributosFederais = informacoesTributacaoFederal;

            return this;
        }

        public Imp ComIBSCBS(IBSCBS iBSCBS)
        {
            IBSCBS = iBSCBS;

            return this;
        }
    }
}
