/*
 * Holds the IBSCBS tax group and maps it to XML. Numeric codes live in ignored int properties, and
 * string twins carry the zero-padded text that the serializer reads and writes. Instances are
 * built by chaining Criar with the Com methods, each of which sets one value and returns the same
 * object.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.IbsCbs;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos
{
    public class IBSCBS
    {
        [XmlIgnore]
        public int CST { get; set; }
        [XmlElement(ElementName = "CST")]
        public string stringCST
        {
            // Pads to three digits, so CST 0 becomes "000" and 10 becomes "010".
            get { return CST.ToString("000"); }
            // int.Parse throws on non-numeric text such as an empty string or "01A".
            set { CST = int.Parse(value); }
        }

        [XmlIgnore]
        public int cClassTrib { get; set; }
        [XmlElement(ElementName = "cClassTrib")]
        public string stringcClassTrib
        {
            // Pads to six digits, so 12345 becomes "012345".
            get { return cClassTrib.ToString("000000"); }
            set { cClassTrib = int.Parse(value); }
        }

        [XmlIgnore]
        public bool IndicadorDeDoacao { get; set; }
        [XmlIgnore]
        [XmlElement(ElementName = "indDoacao")]
        public string indDoacao
        {
            // Returns "1" when true and null when false.
            get { return IndicadorDeDoacao ? "1" : null; }
            // Only the exact text "1" gives true; any other text gives false.
            set { IndicadorDeDoacao = value == "1"; }
        }
        [XmlElement(ElementName = "gIBSCBS")]
        public gIBSCBS gIBSCBS { get; set; }

        public static IBSCBS Criar()
        {
            return new IBSCBS();
        }

        public IBSCBS ComCodigoSituacaoTributaria(int codigoSituacaoTributaria)
        {
            CST = codigoSituacaoTributaria;
            return this;
        }

        public IBSCBS ComCodigoClassificacaoFiscal(int codigoClassificacaoFisca)
        {
            cClassTrib = codigoClassificacaoFisca;
            return this;
        }

        public IBSCBS ComIndicadorDeDoacao(bool indicadorDeDoacao)
        {
            IndicadorDeDoacao = indicadorDeDoacao;
            return this;
        }

        public IBSCBS ComgIBSCBS(gIBSCBS gIBSCBS)
        {
            this.gIBSCBS = gIBSCBS;
            return this;
        }
    }
}
