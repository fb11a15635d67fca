/*
 * Carries one authorized document as either a CPF or a CNPJ element; ComDocumento picks which one.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.AutorizacaoXml 
{
    public class AutXML
    {
        [XmlElement(ElementName = "CNPJ")]
        public string Cnpj { get; set; }

        [XmlElement(ElementName = "CPF")]
        public string Cpf { get; set; }

        public static AutXML Criar()
        {
            return new AutXML();
        }

        public AutXML ComDocumento(string documento)
        {
            // Only the length decides: 11 characters go to Cpf, and any other length goes to Cnpj,
            // even a 14-character masked CPF; a null documento throws when Length is read.
            if (documento.Length == 11)
            {
                Cpf = documento;
            }
            else
            {
                Cnpj = documento;
            }
            return this;
        }
    }
}
