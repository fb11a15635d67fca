/*
 * Models the technical-responsible block as XML elements: CNPJ, contact, email, phone, idCSRT and
 * hashCSRT, built with a Criar-then-Com fluent chain. Each Com method cleans or formats its
 * argument, writes it to this instance and returns a full copy from Build. Valido is XmlIgnore'd
 * and gives callers a quick check based on CNPJ alone.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.InformacaoResponsavelTecnico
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

        [XmlIgnore]
        public bool Valido => !string.IsNullOrEmpty(CNPJ);

        private InfRespTec()
        {
        }
        private InfRespTec(string cnpj, string xContato, string email, string fone, string idCsrt, string hashCsrt)
        {
            CNPJ = cnpj;
            this.xContato = xContato;
            this.email = email;
            this.fone = fone;
            idCSRT = idCsrt;
            hashCSRT = hashCsrt;
        }

        public static InfRespTec Criar()
            => new InfRespTec();

        public InfRespTec Build()
            => new InfRespTec(CNPJ, xContato, email, fone, idCSRT, hashCSRT);

        public InfRespTec ComCnpj(string cnpj)
        {
            CNPJ = HelperString.LimparEspacos(cnpj);
            return Build();
        }

        public InfRespTec ComContato(string contato)
        {
            xContato = HelperString.LimparEspacos(contato);
            return Build();
        }

        public InfRespTec ComEmail(string email)
        {
            this.email = HelperString.LimparEspacos(email);
            return Build();
        }

        public InfRespTec ComFone(string fone)
        {
            this.fone = HelperString.LimparEspacos(fone);
            return Build();
        }

        public InfRespTec ComIdCsrt(int idCsrt)
        {
            // Formats to at least three digits: 7 becomes 007, 42 becomes 042, and 1234 stays
            // 1234. Negative numbers keep their sign, so -5 becomes -005.
            idCSRT = idCsrt.ToString("000");
            return Build();
        }

        public InfRespTec ComHashCSRT(string hashCsrt)
        {
            this.hashCSRT = HelperString.LimparEspacos(hashCsrt);
            return Build();
        }
    }
}
