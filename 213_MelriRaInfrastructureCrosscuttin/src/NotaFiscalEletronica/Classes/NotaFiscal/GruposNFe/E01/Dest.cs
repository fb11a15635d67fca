using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.C01;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.E01
{
    /// <summary>
    /// Recipient group of the invoice, serialized as the dest element; members with no XML
    /// attribute map to elements of the same name.
    /// </summary>
    public class Dest
    {
        #region DTO - Data transfer object

        /// <summary>
        /// Informar apenas em caso de NF sem identificação do destinatário.
        /// </summary>
        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }

        /// <summary>
        /// Informar apenas em caso de NF sem identificação do destinatário.
        /// </summary>
        [XmlElement(ElementName = "CPF")]
        public string CPF { get; set; }

        /// <summary>
        /// Informar o código ou número de identificação do destinatário estrangeiro.
        /// Campo obrigatório para estrangeiro, informar Exterior em caso de não ter essa informação.
        /// </summary>
        [XmlElement(ElementName = "idEstrangeiro")]
        public string idEstrangeiro { get; set; }

        [XmlElement(ElementName = "xNome")]
        public string xNome { get; set; }

        [XmlElement(ElementName = "enderDest")]
        public EnderDest enderDest { get; set; }

        /// <summary>
        /// 1=Contribuinte de ICMS; 
        /// 2=Contribuinte isento de Inscrição;
        /// 3=Não Contribuinte.
        /// </summary>
        [XmlElement(ElementName = "indIEDest")]
        public int? indIEDest { get; set; }

        /// <summary>
        /// Caso o Destinatário não seja informado no XML, preencher com zero. Informação
        /// é obrigatória para emissão no novo leiaute.
        /// </summary>
        [XmlIgnore]
        public string IE { get; set; }

        /// <summary>
        /// Informação para que caso seja vazia, não seja preenchida a tag
        /// </summary>
        [XmlElement(ElementName = "IE")]
        public string stringIE
        {
            // Empty or null IE yields null, so XmlSerializer omits the IE element instead of
            // writing an empty tag.
            get { return (!string.IsNullOrEmpty(IE) ? IE : null); }
            // Deserialization writes straight into IE; the empty check applies only on output.
            set { IE = value; }
        }

        /// <summary>
        /// Obrigatório para venda à ZFM
        /// </summary>
        [XmlElement(ElementName = "ISUF")]
        public string ISUF { get; set; }

        [XmlElement(ElementName = "IM")]
        public string IM { get; set; }

        [XmlElement(ElementName = "email")]
        public string email { get; set; }

        #endregion DTO - Data transfer object

        #region Construtores

        public Dest()
        { }

        #endregion Construtores
    }
}
