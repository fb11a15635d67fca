/*
 * Address block that Emit writes as enderEmit, serialized as street, number, complement, district,
 * city code and name, postal code, state, phone and email elements. Unlike the copy-on-build
 * classes around it, every Com* method here assigns on this instance and returns that same
 * instance, so one object collects all values across a chain. Every string setter except ComUf
 * trims its input through HelperString.LimparEspacos before storing it.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Base
{
    public class EnderBase
    {
        [XmlElement(ElementName = "xLgr")]
        public string Logradouro { get; set; }

        [XmlElement(ElementName = "nro")]
        public string Numero { get; set; }

        [XmlElement(ElementName = "xCpl")]
        public string Complemento { get; set; }

        [XmlElement(ElementName = "xBairro")]
        public string Bairro { get; set; }

        /// <summary>
        /// Because this is a long, the cMun element is always written, as 0 when no code was set.
        /// </summary>
        [XmlElement(ElementName = "cMun")]
        public long CodigoMunicipio { get; set; }

        [XmlElement(ElementName = "xMun")]
        public string NomeMunicipio { get; set; }

        [XmlElement(ElementName = "CEP")]
        public string Cep { get; set; }

        /// <summary>
        /// Display-only and kept out of XML. Cep goes through ToLong, and the custom format pads
        /// the number to eight digits with a hyphen after the fifth: 1234567 becomes "01234-567"
        /// and 12345678 becomes "12345-678".
        /// </summary>
        [XmlIgnore]
        public string CepFormatado
        {
            get { return string.Format("{0:00000-000}", Cep.ToLong()); }
        }

        [XmlElement(ElementName = "UF")]
        public string Uf { get; set; }

        [XmlElement(ElementName = "fone")]
        public string Telefone { get; set; }

        [XmlElement(ElementName = "email")]
        public string Email { get; set; }
        
        // Método para Criar o Builder da Classe
        public static EnderBase Criar()
        {
            return new EnderBase();
        }

        #region Métodos da Classe "Tag" (Tag)

        /// <summary>
        /// Returns this rather than a copy, so ComLogradouro(...).ComNumero(...) fills a single
        /// instance.
        /// </summary>
        public EnderBase ComLogradouro(string logradouro)
        {
            Logradouro = HelperString.LimparEspacos(logradouro);
            return this;
        }

        public EnderBase ComNumero(string numero)
        {
            Numero = HelperString.LimparEspacos(numero);
            return this;
        }

        public EnderBase ComComplemento(string complemento)
        {
            Complemento = HelperString.LimparEspacos(complemento);
            return this;
        }

        public EnderBase ComBairro(string bairro)
        {
            Bairro = HelperString.LimparEspacos(bairro);
            return this;
        }

        public EnderBase ComCodigoMunicipio(long codigomunicipio)
        {
            CodigoMunicipio = codigomunicipio;
            return this;
        }

        public EnderBase ComNomeMunicipio(string nomemunicipio)
        {
            NomeMunicipio = HelperString.LimparEspacos(nomemunicipio);
            return this;
        }

        public EnderBase ComCep(string cep)
        {
            Cep = HelperString.LimparEspacos(cep);
            return this;
        }

        /// <summary>
        /// The state code is stored exactly as given, without the trimming that the other string
        /// setters apply.
        /// </summary>
        public EnderBase ComUf(string uf)
        {
            Uf = uf;
            return this;
        }

        public EnderBase ComTelefone(string telefone)
        {
            Telefone = HelperString.LimparEspacos(telefone);
            return this;
        }

        public EnderBase ComEmail(string email)
        {
            Email = HelperString.LimparEspacos(email);
            return this;
        }

        #endregion Métodos da Classe "Tag" (Tag)
    }
}
