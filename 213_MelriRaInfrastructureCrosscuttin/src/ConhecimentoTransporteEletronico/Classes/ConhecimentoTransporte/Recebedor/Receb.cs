/*
 * Builds the receiver block for XML serialization. Criar gives an empty Receb, and the chained Com
 * methods fill it and return the same object. Name, IE, phone and email are stored after
 * HelperString.LimparEspacos, and the address, written as enderReceb, is stored as given. The CPF
 * and CNPJ come from PessoaBase and are set through ComDocumento.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Base;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Recebedor
{
    public class Receb : PessoaBase, IPessoaBase
    {
        [XmlElement(ElementName = "IE")]
        public string Ie { get; set; }

        [XmlElement(ElementName = "xNome")]
        public string Nome { get; set; }

        [XmlElement(ElementName = "fone")]
        public string Telefone { get; set; }

        [XmlElement(ElementName = "enderReceb")]
        public EnderBase Endereco { get; set; }

        [XmlElement(ElementName = "email")]
        public string Email { get; set; }

        public static Receb Criar()
        {
            return new Receb();
        }

        /// <summary>
        /// The order of the checks matters: isCpf is tested first, so true/true stores a CPF. With
        /// false/false, documento is ignored and fourteen zeros are written into Cnpj.
        /// </summary>
        public Receb ComDocumento(string documento, bool isCpf, bool isCnpj)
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

        public Receb ComIe(string ie)
        {
            Ie = HelperString.LimparEspacos(ie);
            return this;
        }

        public Receb ComNome(string nome)
        {
            Nome = HelperString.LimparEspacos(nome);
            return this;
        }

        public Receb ComTelefone(string telefone)
        {
            Telefone = HelperString.LimparEspacos(telefone);
            return this;
        }

        public Receb ComEmail(string email)
        {
            Email = HelperString.LimparEspacos(email);
            return this;
        }

        public Receb ComEndereco(EnderBase endereco)
        {
            Endereco = endereco;
            return this;
        }
    }
}
