/*
 * Builds the distDFeInt request, which XmlSerializer writes in the portalfiscal nfe namespace. The
 * request carries the environment, the author state code, a CNPJ or CPF, and one of three query
 * blocks: distNSU, consNsu or consChNFe. XmlSerializer omits any null reference-type element, so
 * leaving the unused blocks null keeps them out of the output. The constructor presets Versao to
 * 1.01, and stringVersao writes that value as "1.01".
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.DistribuicaoInformacoesDFe
{
    [Serializable]
    [XmlRoot(ElementName = "distDFeInt", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class DistDFeInt
    {
        public DistDFeInt()
        {
            Versao = 1.01;
        }

        /// <summary>
        /// The file name is dataHora plus a fixed suffix; for example, dataHora "abc" gives
        /// "abc-ped-dfe-int.xml".
        /// </summary>
        public string ObterNomeDoArquivo(string dataHora)
        {
            return string.Format("{0}-ped-dfe-int.xml", dataHora);
        }

        [XmlIgnore]
        public double Versao { get; set; }

        [XmlAttribute(AttributeName = "versao")]
        public string stringVersao
        {
            // The serializer ignores Versao, and this string twin carries it instead, always with
            // two decimals in invariant culture: 1.01 gives "1.01" and 1.0 gives "1.00".
            get { return Versao.ToString("F2", CultureInfo.InvariantCulture); }
            // Only digits and one decimal point are accepted; a sign, a thousands separator or
            // surrounding spaces make double.Parse throw FormatException.
            set { Versao = double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlElement(ElementName = "tpAmb")]
        public int tpAmb { get; set; }

        [XmlElement(ElementName = "cUFAutor")]
        public int cUFAutor { get; set; }

        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement(ElementName = "CPF")]
        public string CPF { get; set; }

        [XmlElement(ElementName = "distNSU")]
        public DistNSU distNSU { get; set; }
        
        [XmlElement(ElementName = "consNSU")]
        public ConsNSU consNsu { get; set; }

        [XmlElement(ElementName = "consChNFe")]
        public ConsChNFe consChNFe { get; set; }
    }
}
