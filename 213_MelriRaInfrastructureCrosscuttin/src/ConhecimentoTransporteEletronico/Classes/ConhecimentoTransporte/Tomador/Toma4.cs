/*
 * Builds the payer block used when the payer is a separate party with its own document, IE, names,
 * phone, address and email. The constructor sets toma to 4 for every instance. Text fields pass
 * through HelperString.LimparEspacos, while CNPJ and CPF are stored as given. CnpjCpfFormatado is
 * for display only and is not serialized.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Base;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Tomador 
{
    public class Toma4 : TomaBase, IPessoaBase
    {
        /// <summary>
        /// Deserialization runs this constructor first, so a toma value read from the XML
        /// overwrites the 4.
        /// </summary>
        public Toma4()
        {
            Toma = 4;
        }

        [XmlElement(ElementName = "CNPJ")]
        public string Cnpj { get; set; }

        [XmlElement(ElementName = "CPF")]
        public string Cpf { get; set; }

        [XmlElement(ElementName = "IE")]
        public string Ie { get; set; }

        [XmlElement(ElementName = "xNome")]
        public string Nome { get; set; }

        [XmlElement(ElementName = "xFant")]
        public string Fantasia { get; set; }

        [XmlElement(ElementName = "fone")]
        public string Telefone { get; set; }

        [XmlElement(ElementName = "enderToma")]
        public EnderBase Endereco { get; set; }

        [XmlElement(ElementName = "email")]
        public string Email { get; set; }

        [XmlIgnore]
        public string CnpjCpfFormatado
        {
            get
            {
                // A CPF that converts to zero or less falls back to the CNPJ, so a positive CPF
                // always wins. For example, Cnpj "12345678000195" prints as "12.345.678/0001-95".
                if (HelperString.ToLong(Cpf) <= 0)
                    return HelperString.ToLong(Cnpj).ToString(@"00\.000\.000\/0000\-00");

                // The 0 placeholders restore leading zeros: if ToLong yields 1234567890, the mask
                // prints "012.345.678-90".
                return HelperString.ToLong(Cpf).ToString(@"000\.000\.000\-00");
            }
        }

        public static Toma4 Criar()
        {
            return new Toma4();
        }

        public Toma4 ComCnpj(string cnpj)
        {
            Cnpj = cnpj;
            return this;
        }

        public Toma4 ComCpf(string cpf)
        {
            Cpf = cpf;
            return this;
        }

        public Toma4 ComIe(string ie)
        {
            Ie = HelperString.LimparEspacos(ie);
            return this;
        }

        public Toma4 ComNome(string nome)
        {
            Nome = HelperString.LimparEspacos(nome);
            return this;
        }

        public Toma4 ComFantasia(string fantasia)
        {
            Fantasia = HelperString.LimparEspacos(fantasia);
            return this;
        }

        public Toma4 ComTelefone(string telefone)
        {
            Telefone = HelperString.LimparEspacos(telefone);
            return this;
        }

        public Toma4 ComEndereco(EnderBase endereco)
        {
            Endereco = endereco;
            return this;
        }

        public Toma4 ComEmail(string email)
        {
            Email = HelperString.LimparEspacos(email);
            return this;
        }


    }
}
