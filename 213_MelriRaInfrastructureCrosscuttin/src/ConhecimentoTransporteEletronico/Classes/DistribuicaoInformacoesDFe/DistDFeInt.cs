/*
 * Distribution request serialized as distDFeInt, carrying tpAmb, cUFAutor, a CNPJ or CPF, and a
 * distNSU or consNSU selector. Reference properties left null are not written. Versao is held as a
 * double and reaches the XML only through stringVersao.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;

#region snippet_ConsultarXml
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.DistribuicaoInformacoesDFe
{
    [Serializable]
    [XmlRoot(ElementName = "distDFeInt", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class DistDFeInt
    {
        public DistDFeInt()
        {
	        Versao = 1.00;
        }

        /// <summary>
        /// The timestamp text is inserted verbatim before "-ped-dfe-int.xml", so any formatting
        /// must happen before the call.
        /// </summary>
        public string ObterNomeDoArquivo(string dataHora)
        {
            return string.Format("{0}-ped-dfe-int.xml", dataHora);
        }

        [XmlIgnore]
        public double Versao { get; set; }

        /// <summary>
        /// The getter always writes two decimals with invariant culture, so 1.0 becomes "1.00" on
        /// any locale. The setter accepts only digits and a decimal point, so a sign or surrounding
        /// whitespace throws FormatException.
        /// </summary>
        [XmlAttribute(AttributeName = "versao")]
        public string stringVersao
        {
			get { return Versao.ToString("F2", CultureInfo.InvariantCulture); }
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
    }
}
#endregion
