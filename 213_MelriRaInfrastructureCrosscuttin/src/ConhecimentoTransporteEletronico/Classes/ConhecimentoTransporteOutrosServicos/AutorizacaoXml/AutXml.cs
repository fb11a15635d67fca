/*
 * Holds one authorized document number that serializes as either a CNPJ or a CPF element, created
 * with Criar and filled by ComDocumento.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.AutorizacaoXml
{
    public class AutXML
    {
        [XmlElement(ElementName = "CNPJ")]
        public string Cnpj { get; set; }

        [XmlElement(ElementName = "CPF")]
        public string Cpf { get; set; }

        public static AutXML Criar()
        => new AutXML();

        public AutXML ComDocumento(string documento)
        {
            // The length alone picks the element: exactly 11 characters goes to Cpf and any other
            // length, e.g. 14, goes to Cnpj. A null documento throws here.
            if (documento.Length == 11)
            {
                this.Cpf = documento;
            }
            else
            {
                this.Cnpj = documento;
            }

            return this;
        }
    }
}
