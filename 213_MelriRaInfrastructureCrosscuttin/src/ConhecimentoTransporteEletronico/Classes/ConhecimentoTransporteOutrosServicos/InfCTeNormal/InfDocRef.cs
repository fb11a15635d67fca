/*
 * Describes one referenced document: number, series, subseries, issue date and value. The Com
 * methods pass free-text inputs through HelperString.LimparEspacos, and the string twins decide
 * what reaches the XML.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeNormal
{
    public class InfDocRef
    {
        [XmlElement(ElementName = "nDoc")]
        public string NumeroDocumento { get; set; }

        [XmlIgnore]
        public string Serie { get; set; }

        [XmlElement(ElementName = "serie")]
        public string stringSerie
        {
            // An empty or null series gives null, so the element is omitted. The setter turns a
            // missing value back into an empty string, which keeps Serie non-null after
            // deserialization.
            get { return !string.IsNullOrEmpty(Serie) ? Serie : null; }
            set { Serie = value ?? string.Empty; }
        }

        [XmlIgnore]
        public string SubSerie { get; set; }

        [XmlElement(ElementName = "subserie")]
        public string stringSubSerie
        {
            // Follows the same rule as serie: an empty value is omitted, and null is read back as
            // empty.
            get { return !string.IsNullOrEmpty(SubSerie) ? SubSerie : null; }
            set { SubSerie = value ?? string.Empty; }
        }

        [XmlIgnore]
        public DateTime DataEmissao { get; set; }

        [XmlElement(ElementName = "dEmi")]
        public string stringdEmi
        {
            // Omitted while DataEmissao is DateTime.MinValue. Otherwise only the date is written,
            // as yyyy-MM-dd.
            get { return DataEmissao != DateTime.MinValue ? $"{DataEmissao:yyyy-MM-dd}" : null; }
            set { DataEmissao = FormatoDataHora.FormatarData(value, '-'); }
        }

        [XmlIgnore]
        public decimal ValorDocumento { get; set; }

        [XmlElement(ElementName = "vDoc")]
        public string stringvDoc
        {
            // Unlike the optional fields, vDoc is always written: 0 becomes "0.00" and 89.9
            // becomes "89.90". Parsing rejects signs and group separators.
            get { return ValorDocumento.ToString("F2", CultureInfo.InvariantCulture); }
            set { ValorDocumento = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        public static InfDocRef Criar()
        {
            return new InfDocRef();
        }

        public InfDocRef ComNumeroDocumento(string numeroDocumento)
        {
            this.NumeroDocumento = HelperString.LimparEspacos(numeroDocumento);
            return this;
        }

        public InfDocRef ComSerie(string serie)
        {
            this.Serie = HelperString.LimparEspacos(serie);
            return this;
        }

        public InfDocRef ComSubSerie(string subSerie)
        {
            this.SubSerie = HelperString.LimparEspacos(subSerie);
            return this;
        }

        public InfDocRef ComDataEmissao(DateTime dataEmissao)
        {
            this.DataEmissao = dataEmissao;
            return this;
        }

        public InfDocRef ComValorDocumento(decimal valorDocumento)
        {
            this.ValorDocumento = valorDocumento;
            return this;
        }
    }
}
