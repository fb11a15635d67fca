/*
 * Builds the technical-responsible block (CNPJ, contact, email, phone, CSRT id and hash) for XML
 * serialization. The constructor is private, so code outside the class gets instances only through
 * Criar and then fills them with chained Com setters. Text values go through
 * HelperString.LimparEspacos, the CNPJ is kept as passed, and the CSRT id is formatted from an
 * int.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InformacaoResponsavelTecnico 
{
    public class InfRespTec
    {
        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement(ElementName = "xContato")]
        public string xContato { get; set; }

        [XmlElement(ElementName = "email")]
        public string email { get; set; }

        [XmlElement(ElementName = "fone")]
        public string fone { get; set; }

        [XmlElement(ElementName = "idCSRT")] 
        public string idCSRT { get; set; }

        [XmlElement(ElementName = "hashCSRT")] 
        public string hashCSRT { get; set; }

        private InfRespTec()
        {
            
        }

        public static InfRespTec Criar()
        {
            return new InfRespTec();
        }

        public InfRespTec ComCnpj(string cnpj)
        {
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
            // The "000" format pads to at least three digits: 1 becomes "001" and 42 becomes
            // "042", while 1234 stays "1234" and -5 becomes "-005".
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
