/*
 * Root inutNFe request for voiding a number range, wrapping an InfInut and an XML-DSig Signature
 * element. Both constructors set Versao to 4.00. The parameterless constructor, which
 * XmlSerializer and ProcInutNFe rely on, creates an empty InfInut. The other constructor and the
 * static Criar build InfInut through InfInut.Criar with the same nine arguments.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Inutilizacao
{
    [Serializable]
    [XmlRoot(ElementName = "inutNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class InutNFe
    {
        public InutNFe()
        {
            Versao = 4.00;
            InfInut = new InfInut();
        }

        public InutNFe(int tipoAmbiente, int codigoIbgeUf, int ano, string cnpj, int modelo, int serie, long numeroInicial, long numeroFinal, string justificativa)
        {
            Versao = 4.00;
            InfInut = InfInut.Criar(tipoAmbiente, codigoIbgeUf, ano, cnpj, modelo, serie, numeroInicial, numeroFinal, justificativa);
        }

        public static InutNFe Criar(int tipoAmbiente, int codigoIbgeUf, int ano, string cnpj, int modelo, int serie, long numeroInicial, long numeroFinal, string justificativa)
        {
            var inutNFe = new InutNFe(tipoAmbiente, codigoIbgeUf, ano, cnpj, modelo, serie, numeroInicial, numeroFinal, justificativa);
            return inutNFe;
        }

        [XmlIgnore]
        public double Versao { get; set; }

        [XmlAttribute(AttributeName = "versao")]
        public string stringVersao 
        {
            get { return Versao.ToString("F2", CultureInfo.InvariantCulture); }
            set { Versao = double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }
        
        [XmlElement(ElementName = "infInut")]
        public InfInut InfInut { get; set; }

        /// <summary>
        /// Signature uses the xmldsig namespace and the signature type; no constructor assigns it,
        /// so it stays null until set and is then left out of the output.
        /// </summary>
        [XmlElement(ElementName = "Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public signature Signature { get; set; }

        /// <summary>
        /// The file name comes from the id passed in; for example, "ABC" gives "ABC-ped-inu.xml".
        /// </summary>
        public string ObterNomeDoArquivo(string id)
        {
            return id + "-ped-inu.xml";
        }
    }
}
