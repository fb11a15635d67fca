/*
 * Builds the recipient block of the transport document for XML serialization. Criar starts an
 * empty Dest, and each chained Com method fills a field and returns the same instance. Text fields
 * pass through HelperString.LimparEspacos before they are stored, while the document and the
 * address are kept as passed. Cpf and Cnpj are inherited from PessoaBase and are set here only
 * through ComDocumento.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Base;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Destinatario 
{
    public class Dest : PessoaBase, IPessoaBase
    {
        [XmlElement(ElementName = "IE")]
        public string Ie { get; set; }

        [XmlElement(ElementName = "xNome")]
        public string Nome { get; set; }

        [XmlElement(ElementName = "fone")]
        public string Telefone { get; set; }

        [XmlElement(ElementName = "ISUF")]
        public string InscricaoSuframa { get; set; }

        /// <summary>
        /// The address is written as enderDest, and ComEndereco stores the object it is given
        /// without changing it.
        /// </summary>
        [XmlElement(ElementName = "enderDest")]
        public EnderBase Endereco { get; set; }

        [XmlElement(ElementName = "email")]
        public string Email { get; set; }

        public static Dest Criar()
        {
            return new Dest();
        }

        /// <summary>
        /// isCpf is checked first, so a call with both flags true stores the value in Cpf. With
        /// neither flag true, the passed document is ignored and Cnpj becomes a constant string of
        /// fourteen zeros.
        /// </summary>
        public Dest ComDocumento(string documento, bool isCpf, bool isCnpj)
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

        public Dest ComIe(string ie)
        {
            Ie = HelperString.LimparEspacos(ie);
            return this;
        }

        public Dest ComNome(string nome)
        {
            Nome = HelperString.LimparEspacos(nome);
            return this;
        }

        public Dest ComTelefone(string telefone)
        {
            Telefone = HelperString.LimparEspacos(telefone);
            return this;
        }

        public Dest ComEmail(string email)
        {
            Email = HelperString.LimparEspacos(email);
            return this;
        }

        public Dest ComInscricaoSuframa(string inscricaoSuframa)
        {
            InscricaoSuframa = HelperString.LimparEspacos(inscricaoSuframa);
            return this;
        }

        public Dest ComEndereco(EnderBase endereco)
        {
            Endereco = endereco;
            return this;
        }

    }
}
