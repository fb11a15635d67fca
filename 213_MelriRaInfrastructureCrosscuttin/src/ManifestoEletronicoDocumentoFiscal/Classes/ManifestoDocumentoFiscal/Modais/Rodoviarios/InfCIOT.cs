using System;
using System.Xml;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais.Rodoviarios
{
    /// <summary>
    /// Informações do CIOTs
    /// </summary>
    public class InfCIOT
    {
        private InfCIOT(string ciot, string cpf, string cnpj)
        {
            Ciot = ciot;
            Cpf = cpf;
            Cnpj = cnpj;
        }

        protected InfCIOT Build()
        {
            return new InfCIOT(
                Ciot,
                Cpf,
                Cnpj
                );
        }

        /// <summary>
        /// Código identificador da operação de transporte.
        /// </summary>
        [XmlElement(ElementName = "CIOT")]
        public string Ciot { get; set; }
        /// <summary>
        /// Informar o CPF ou o CNPJ do responsável pelo pagamento do frete do CIOT
        /// </summary>
        [XmlElement(ElementName = "CPF")]
        public string Cpf { get; set; }
        /// <summary>
        /// Informar o CPF ou o CNPJ do responsável pelo pagamento do frete do CIOT
        /// </summary>
        [XmlElement(ElementName = "CNPJ")]
        public string Cnpj { get; set; }

        private InfCIOT() { }

        public static InfCIOT Criar() => new InfCIOT();

        /// <summary>
        /// Código identificador da operação de transporte.
        /// </summary>
        public InfCIOT ComCiot(string ciot) => new Func<InfCIOT>(() =>
        {
            Ciot = HelperString.LimparEspacos(ciot);
            return Build();
        })();

        /// <summary>
        /// Informar o CPF ou o CNPJ do responsável pelo pagamento do frete do CIOT
        /// </summary>
        public InfCIOT ComDocumento(string documento) => new Func<InfCIOT>(() =>
        {
            // An 11-character document becomes CPF, any other length CNPJ; the value is stored
            // without cleaning and null throws.
            if (documento.Length == 11)
                Cpf = documento;
            else
                Cnpj = documento;

            return Build();
        })();
    } //InfCIOT
}
