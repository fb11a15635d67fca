/*
 * Holds either a CNPJ or a CPF for XML output, filled through ComDocumento after Criar().
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.AutorizacaoXml
{
    public class AutXML
    {
        private AutXML(string cnpj, string cpf)
        {
            Cnpj = cnpj;
            Cpf = cpf;
        }

        protected AutXML Build()
        {
            return new AutXML(Cnpj, Cpf);
        }

        [XmlElement(ElementName = "CNPJ")]
        public string Cnpj { get; set; }

        [XmlElement(ElementName = "CPF")]
        public string Cpf { get; set; }

        // Construtor sem parâmetros para o Builder
        private AutXML() { }

        // Método para Criar o Builder da Classe
        public static AutXML Criar()
        {
            return new AutXML();
        }

        #region Métodos da Classe "Raiz" (Root)

        /// <summary>
        /// Routes by raw length: exactly 11 characters go to Cpf and any other length goes to Cnpj,
        /// with no stripping first, so "000.000.000-00" (14 characters) lands in Cnpj. The other
        /// field keeps any earlier value, and a null argument throws on Length.
        /// </summary>
        public AutXML ComDocumento(string documento)
        {
            if (documento.Length == 11)
                Cpf = documento;
            else
                Cnpj = documento;

            return Build();
        }

        #endregion Métodos da Classe "Raiz" (Root)
    }
}
