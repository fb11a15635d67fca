/*
 * Builds the shipper block for XML serialization. Criar starts an empty Exped, and chained Com
 * setters fill it and return the same instance. IE, name, phone and email pass through
 * HelperString.LimparEspacos; the address is written as enderExped and is stored as given. The CPF
 * or CNPJ comes from the base PessoaBase and is chosen in ComDocumento.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Base;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Expedidor 
{
    public class Exped : PessoaBase, IPessoaBase
    {
        [XmlElement(ElementName = "IE")]
        public string Ie { get; set; }

        [XmlElement(ElementName = "xNome")]
        public string Nome { get; set; }

        [XmlElement(ElementName = "fone")]
        public string Telefone { get; set; }

        [XmlElement(ElementName = "enderExped")]
        public EnderBase Endereco { get; set; }

        [XmlElement(ElementName = "email")]
        public string Email { get; set; }

        public static Exped Criar()
        {
            return new Exped();
        }

        /// <summary>
        /// The CPF flag wins when both flags are set. With neither set, the documento argument is
        /// dropped, Cnpj gets a constant of fourteen zeros, and Cpf is not touched.
        /// </summary>
        public Exped ComDocumento(string documento, bool isCpf, bool isCnpj)
        {
            if (isCpf)
            {
                Cpf = documento;
            }
            else if (isCnpj)
            {
                Cnpj = documento;
            }
            else
            {
                Cnpj = "00000000000000";
            }

            return this;
        }

        public Exped ComIe(string ie)
        {
            Ie = HelperString.LimparEspacos(ie);
            return this;
        }

        public Exped ComNome(string nome)
        {
            Nome = HelperString.LimparEspacos(nome);
            return this;
        }

        public Exped ComTelefone(string telefone)
        {
            Telefone = HelperString.LimparEspacos(telefone);
            return this;
        }

        public Exped ComEmail(string email)
        {
            Email = HelperString.LimparEspacos(email);
            return this;
        }

        public Exped ComEndereco(EnderBase endereco)
        {
            Endereco = endereco;
            return this;
        }

    }
}
