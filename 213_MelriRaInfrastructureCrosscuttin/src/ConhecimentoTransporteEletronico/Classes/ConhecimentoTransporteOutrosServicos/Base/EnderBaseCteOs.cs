/*
 * Models an address for XML serialization and fills it through a fluent builder, where Criar makes
 * an empty instance and each Com method sets fields and returns the same object. Text inputs pass
 * through HelperString.LimparEspacos before they are stored. ComMunicipio and ComPais copy their
 * codes and names from Municipio and Pais objects. Country code, country name and phone are kept
 * in XmlIgnore properties and reach the serializer through string wrappers that return null when
 * empty, so XmlSerializer leaves those elements out instead of writing zero or blank text.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Base
{
    public class EnderBaseCteOs
    {
        [XmlElement(ElementName = "xLgr")]
        public string Logradouro { get; set; }

        [XmlElement(ElementName = "nro")]
        public string Numero { get; set; }

        [XmlElement(ElementName = "xCpl")]
        public string Complemento { get; set; }

        [XmlElement(ElementName = "xBairro")]
        public string Bairro { get; set; }

        [XmlElement(ElementName = "cMun")]
        public long CodigoMunicipio { get; set; }

        [XmlElement(ElementName = "xMun")]
        public string NomeMunicipio { get; set; }

        [XmlElement(ElementName = "CEP")]
        public string Cep { get; set; }

        [XmlElement(ElementName = "UF")]
        public string Uf { get; set; }

        [XmlIgnore]
        public long CodigoPais { get; set; }

        /// <summary>
        /// A zero CodigoPais means no country, so the getter returns null and the element is
        /// omitted; a code such as 123 is written as "123". Reading a null value stores 0, and
        /// other text goes through Convert.ToInt32, so non-numeric text throws.
        /// </summary>
        [XmlElement(ElementName = "cPais")]
        public string cPais
        {
            get
            {
                if (this.CodigoPais != 0)
                {
                    return this.CodigoPais.ToString();
                }

                return null;
            }
            set { this.CodigoPais = value == null ? 0 : Convert.ToInt32(value); }
        }

        [XmlIgnore]
        public string NomePais { get; set; }

        /// <summary>
        /// A null NomePais and an empty one both end up as an absent xPais element.
        /// </summary>
        [XmlElement(ElementName = "xPais")]
        public string xPais
        {
            get
            {
                if (!string.IsNullOrEmpty(this.NomePais))
                {
                    return this.NomePais;
                }

                return null;
            }

            set { this.NomePais = value; }
        }

        [XmlIgnore]
        public string Telefone { get; set; }

        [XmlElement(ElementName = "fone")]
        public string stringTelefone
        {
            get
            {
                if (!string.IsNullOrEmpty(this.Telefone))
                {
                    return this.Telefone;
                }

                return null;
            }
            set { this.Telefone = value; }
        }

        [XmlIgnore]
        public string CepFormatado => $"{HelperString.ToLong(this.Cep):00000-000}";

        public static EnderBaseCteOs Criar()
        => new EnderBaseCteOs();

        public EnderBaseCteOs ComLogradouro(string logradouro)
        {
            this.Logradouro = HelperString.LimparEspacos(logradouro);

            return this;
        }

        public EnderBaseCteOs ComNumero(string numero)
        {
            this.Numero = HelperString.LimparEspacos(numero);

            return this;
        }

        public EnderBaseCteOs ComComplemento(string complemento)
        {
            this.Complemento = HelperString.LimparEspacos(complemento);

            return this;
        }

        public EnderBaseCteOs ComBairro(string bairro)
        {
            this.Bairro = HelperString.LimparEspacos(bairro);

            return this;
        }

        /// <summary>
        /// Code, name and state abbreviation all come from one Municipio, which keeps the three
        /// consistent. Both municipio and its Uf must be non-null.
        /// </summary>
        public EnderBaseCteOs ComMunicipio(Municipio municipio)
        {
            this.CodigoMunicipio = municipio.CodigoIbge;
            this.NomeMunicipio = municipio.Nome;
            this.Uf = municipio.Uf.Sigla;

            return this;
        }

        /// <summary>
        /// Country code and name come from the same Pais object. A CodigoBacen of 0 leaves cPais
        /// out of the XML.
        /// </summary>
        public EnderBaseCteOs ComPais(Pais pais)
        {
            this.CodigoPais = pais.CodigoBacen;
            this.NomePais = pais.Nome;

            return this;
        }

        public EnderBaseCteOs ComCep(string cep)
        {
            this.Cep = HelperString.LimparEspacos(cep);

            return this;
        }

        public EnderBaseCteOs ComTelefone(string telefone)
        {
            this.Telefone = HelperString.LimparEspacos(telefone);

            return this;
        }
    }
}
