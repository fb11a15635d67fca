/*
 * Service-taker block written as toma: identity by CNPJ or CPF, state registration, names, phone,
 * address and email, set through chained Com methods after Criar. CNPJ and CPF are stored as
 * given, while the text fields pass through LimparEspacos. CnpjCpfFormatado derives a display
 * string and is kept out of the XML.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Base;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Tomador
{
    public class Toma
    {
        [XmlElement(ElementName = "CNPJ")] public string Cnpj { get; set; }
        [XmlElement(ElementName = "CPF")] public string Cpf { get; set; }
        [XmlElement(ElementName = "IE")] public string Ie { get; set; }
        [XmlElement(ElementName = "xNome")] public string Nome { get; set; }
        [XmlElement(ElementName = "xFant")] public string Fantasia { get; set; }
        [XmlElement(ElementName = "fone")] public string Telefone { get; set; }
        /// <summary>
        /// The address object is written under the element name enderToma.
        /// </summary>
        [XmlElement(ElementName = "enderToma")] public EnderBaseCteOs Endereco { get; set; }
        [XmlElement(ElementName = "email")] public string Email { get; set; }

        /// <summary>
        /// The choice is made on the CPF: if it converts to a number above zero the CPF mask is
        /// used, otherwise the CNPJ is formatted. For example CPF 12345678901 gives 123.456.789-01,
        /// and with no CPF a CNPJ of 12345678000195 gives 12.345.678/0001-95. The zero placeholders
        /// put back leading zeros lost in the numeric conversion.
        /// </summary>
        [XmlIgnore]
        public string CnpjCpfFormatado => HelperString.ToLong(Cpf) > 0 ?
                                           HelperString.ToLong(Cpf).ToString(@"000\.000\.000\-00") :
                                           HelperString.ToLong(Cnpj).ToString(@"00\.000\.000\/0000\-00");

        public static Toma Criar()
        {
            return new Toma();
        }

        public Toma ComCnpj(string cnpj)
        {
            Cnpj = cnpj;
            return this;
        }

        public Toma ComCpf(string cpf)
        {
            Cpf = cpf;
            return this;
        }

        public Toma ComIe(string ie)
        {
            Ie = HelperString.LimparEspacos(ie);
            return this;
        }

        public Toma ComNome(string nome)
        {
            Nome = HelperString.LimparEspacos(nome);
            return this;
        }

        public Toma ComFantasia(string fantasia)
        {
            Fantasia = HelperString.LimparEspacos(fantasia);
            return this;
        }
        

        public Toma ComTelefone(string telefone)
        {
            Telefone = HelperString.LimparEspacos(telefone);
            return this;
        }

        public Toma ComEndereco(EnderBaseCteOs endereco)
        {
            Endereco = endereco;
            return this;
        }

        public Toma ComEmail(string email)
        {
            Email = HelperString.LimparEspacos(email);
            return this;
        }
    }
}
