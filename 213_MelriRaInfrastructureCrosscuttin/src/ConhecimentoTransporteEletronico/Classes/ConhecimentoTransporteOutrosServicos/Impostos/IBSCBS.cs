/*
 * Holds one tax group for XmlSerializer. Numeric codes and the donation flag live in XmlIgnore
 * properties, and string twins carry the text that is written or read. Callers start with Criar
 * and chain the Com methods; each sets one property and returns the same instance.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos
{
    public class IBSCBS
    {
        [XmlIgnore]
        public int CST { get; set; }
        /// <summary>
        /// Pads to three digits, so CST 1 is written as "001". Reading uses int.Parse, which throws
        /// on empty or non-numeric text.
        /// </summary>
        [XmlElement(ElementName = "CST")]
        public string stringCST
        {
            get { return CST.ToString("000"); }
            set { CST = int.Parse(value); }
        }

        [XmlIgnore]
        public int cClassTrib { get; set; }
        /// <summary>
        /// Pads to six digits, so 10 is written as "000010". Parsing follows the same int.Parse
        /// rule as CST.
        /// </summary>
        [XmlElement(ElementName = "cClassTrib")]
        public string stringcClassTrib
        {
            get { return cClassTrib.ToString("000000"); }
            set { cClassTrib = int.Parse(value); }
        }

        // Informações de Doação
        [XmlIgnore]
        public bool IndicadorDeDoacao { get; set; }
        /// <summary>
        /// Writes "1" only when the flag is true. False yields null, so the element is left out. On
        /// reading, only exactly "1" sets the flag.
        /// </summary>
        [XmlElement(ElementName = "indDoacao")]
        public string indDoacao
        {
            get { return IndicadorDeDoacao ? "1" : null; }
            set { IndicadorDeDoacao = value == "1"; }
        }

        [XmlElement(ElementName = "gIBSCBS")]
        public IbsCbs.gIBSCBS gIBSCBS { get; set; }

        public static IBSCBS Criar()
        {
            return new IBSCBS();
        }

        public IBSCBS ComCodigoSituacaoTributaria(int codigoSituacaoTributaria)
        {
            this.CST = codigoSituacaoTributaria;
            return this;
        }

        public IBSCBS ComCodigoClassificacaoFiscal(int codigoClassificacaoFisca)
        {
            this.cClassTrib = codigoClassificacaoFisca;
            return this;
        }

        public IBSCBS ComIndicadorDeDoacao(bool indicadorDeDoacao)
        {
            this.IndicadorDeDoacao = indicadorDeDoacao;
            return this;
        }

        public IBSCBS ComgIBSCBS(IbsCbs.gIBSCBS gIBSCBS)
        {
            this.gIBSCBS = gIBSCBS;
            return this;
        }
    }
}
