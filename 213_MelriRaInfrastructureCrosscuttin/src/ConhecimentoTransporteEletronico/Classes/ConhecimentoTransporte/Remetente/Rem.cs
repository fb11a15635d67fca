/*
 * Builds the sender block for XML serialization through chained Com setters that return the same
 * instance, starting from the empty object that Criar gives. Besides the fields the other party
 * blocks share, it carries a trade name written as xFant. Text fields go through
 * HelperString.LimparEspacos, the address is written as enderReme, and the CPF or CNPJ comes from
 * the base PessoaBase.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Base;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Remetente
{
    public class Rem : PessoaBase, IPessoaBase
    {
        [XmlElement(ElementName = "IE")]
        public string Ie { get; set; }

        [XmlElement(ElementName = "xNome")]
        public string Nome { get; set; }

        [XmlElement(ElementName = "xFant")]
        public string Fantasia { get; set; }

        [XmlElement(ElementName = "fone")]
        public string Telefone { get; set; }

        [XmlElement(ElementName = "enderReme")]
        public EnderBase Endereco { get; set; }

        [XmlElement(ElementName = "email")]
        public string Email { get; set; }

        /// <summary>
        /// With both flags true, the CPF branch is taken; with both false, documento is not used
        /// and Cnpj becomes fourteen zeros. A second call with the other flag writes the other
        /// field, and this method never clears either one.
        /// </summary>
        public Rem ComDocumento(string documento, bool isCpf, bool isCnpj)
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

        public Rem ComIe(string ie)
        {
            Ie = HelperString.LimparEspacos(ie);
            return this;
        }

        public Rem ComNome(string nome)
        {
            Nome = HelperString.LimparEspacos(nome);
            return this;
        }

        public Rem ComTelefone(string telefone)
        {
            Telefone = HelperString.LimparEspacos(telefone);
            return this;
        }

        public Rem ComEmail(string email)
        {
            Email = HelperString.LimparEspacos(email);
            return this;
        }

        public Rem ComFantasia(string fantasia)
        {
            Fantasia = HelperString.LimparEspacos(fantasia);
            return this;
        }

        public Rem ComEndereco(EnderBase endereco)
        {
            Endereco = endereco;
            return this;
        }

        public static Rem Criar()
        {
            return new Rem();
        }

    }
}
