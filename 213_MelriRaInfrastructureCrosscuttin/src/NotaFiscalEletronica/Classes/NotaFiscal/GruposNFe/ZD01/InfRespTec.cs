using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZD01
{
    /// <summary>
    /// Optional contact group for the technician responsible for the issuing system.
    /// </summary>
    public class InfRespTec
    {
        /// <summary>
        /// CNPJ da pessoa jurídica responsável pelo sistema utilizado na emissão do documento fiscal eletrônico
        /// </summary>        
        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }


        /// <summary>
        /// Nome da pessoa a ser contatada
        /// </summary>
        [XmlElement(ElementName = "xContato")]
        public string xContato { get; set; }


        /// <summary>
        /// E-mail da pessoa jurídica a ser contatada
        /// </summary>
        [XmlElement(ElementName = "email")]
        public string email { get; set; }


        /// <summary>
        /// Telefone da pessoa jurídica/física a ser contatada 
        /// </summary>
        [XmlElement(ElementName = "fone")]
        public string fone { get; set; }


        /// <summary>
        /// Identificador do CSRT
        /// </summary>  
        [XmlElement(ElementName = "idCSRT")]
        public string idCSRT { get; set; }


        /// <summary>
        /// Hash do CSRT
        /// </summary>
        [XmlElement(ElementName = "hashCSRT")]
        public string hashCSRT  { get; set; }


        /// <summary>
        /// Checa se esse grupo opcional possui informações válidas.
        /// </summary>        
        [XmlIgnore]
        public bool Valido
        {
            get
            {
                // Only the CNPJ is checked; the other fields can be empty and the group still
                // counts as valid.
                return !string.IsNullOrEmpty(this.CNPJ);
            }
        }
    }
}
