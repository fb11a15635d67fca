/*
 * Responsible-technician block written as infRespTec: CNPJ, contact, email, phone, CSRT id and
 * CSRT hash. The private constructor means instances come from Criar, after which the Com methods
 * fill the fields and return the same object.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InformacaoResponsavelTecnico
{
    public class InfRespTec
    {
        [XmlElement(ElementName = "CNPJ")] public string CNPJ { get; set; }
        [XmlElement(ElementName = "xContato")] public string xContato { get; set; }
        [XmlElement(ElementName = "email")] public string email { get; set; }
        [XmlElement(ElementName = "fone")] public string fone { get; set; }
        [XmlElement(ElementName = "idCSRT")] public string idCSRT { get; set; }
        [XmlElement(ElementName = "hashCSRT")] public string hashCSRT { get; set; }

        private InfRespTec()
        {
        }

        public static InfRespTec Criar()
        {
            return new InfRespTec();
        }

        public InfRespTec ComCnpj(string cnpj)
        {
            // The CNPJ is stored as given; the other text fields pass through LimparEspacos.
            CNPJ = cnpj;
            return this;
        }

        public InfRespTec ComContato(string contato)
        {
            xContato = HelperString.LimparEspacos(contato);
            return this;
        }

        public InfRespTec ComEmail(string email)
        {
            this.email = HelperString.LimparEspacos(email);
            return this;
        }

        public InfRespTec ComFone(string fone)
        {
            this.fone = HelperString.LimparEspacos(fone);
            return this;
        }

        public InfRespTec ComIdCsrt(int idCsrt)
        {
            // Formats the id with at least three digits: 1 becomes 001, 12 becomes 012, and 1234
            // stays 1234.
            idCSRT = idCsrt.ToString("000");
            return this;
        }

        public InfRespTec ComHashCSRT(string hashCsrt)
        {
            hashCSRT = HelperString.LimparEspacos(hashCsrt);
            return this;
        }
    }
}
