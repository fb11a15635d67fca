/*
 * Address value that maps each property to a fixed XML element name and is filled through a fluent
 * builder: Criar returns an empty instance, and each Com method stores one value and returns that
 * same instance, so calls can be chained. The text setters pass their input through LimparEspacos
 * before storing it. ComMunicipio fills code, name and UF together, and ComPais fills code and
 * name together. CodigoPais and Cep are stored raw, and cPais and CepFormatado convert them for
 * XML and for display.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Base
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

        [XmlElement(ElementName = "cMun")]
        public long CodigoMunicipio { get; set; }

        [XmlElement(ElementName = "xMun")]
        public string NomeMunicipio { get; set; }

        [XmlElement(ElementName = "CEP")]
        public string Cep { get; set; }

        [XmlElement(ElementName = "UF")]
        public string Uf { get; set; }

        /// <summary>
        /// Numeric country code, kept out of the XML; cPais is the text form that gets serialized.
        /// </summary>
        [XmlIgnore]
        public long CodigoPais { get; set; }

        /// <summary>
        /// On write, zero maps to null, so the cPais element is left out. On read, null gives zero,
        /// and any other text goes through Convert.ToInt32, which throws on non-numeric text.
        /// </summary>
        [XmlElement(ElementName = "cPais")]
        public string cPais
        {
            get => CodigoPais == 0 ? null : CodigoPais.ToString();
            set => CodigoPais = value == null ? 0 : Convert.ToInt32(value);
        }

        [XmlElement(ElementName = "xPais")]
        public string NomePais { get; set; }

        [XmlElement(ElementName = "fone")]
        public string Telefone { get; set; }

        /// <summary>
        /// Parses Cep with HelperString.ToLong and applies the 00000-000 mask. A parsed value of
        /// 1310100 prints as 01310-100, which restores the leading zero that the number dropped.
        /// </summary>
        [XmlIgnore]
        public string CepFormatado => $"{HelperString.ToLong(Cep):00000-000}";

        public static EnderBase Criar()
        {
            return new EnderBase();
        }

        public EnderBase ComLogradouro(string logradouro)
        {
            this.Logradouro = logradouro.LimparEspacos();
            return this;
        }

        public EnderBase ComNumero(string numero)
        {
            this.Numero = numero.LimparEspacos();
            return this;
        }

        public EnderBase ComComplemento(string complemento)
        {
            this.Complemento = complemento.LimparEspacos();
            return this;
        }

        public EnderBase ComBairro(string bairro)
        {
            this.Bairro = bairro.LimparEspacos();
            return this;
        }

        /// <summary>
        /// Passar nulo para exterior - Governo exige que sai 9999999 e EXTERIOR para movimentações de ordem estadual.
        /// </summary>
        public EnderBase ComMunicipio(Municipio municipio)
        {
            // A null municipio sets code, name and UF (EX) from the same exterior branch, so the
            // three fields are filled together.
            CodigoMunicipio = municipio?.CodigoIbge ?? 9999999;
            NomeMunicipio = municipio?.Nome ?? "EXTERIOR";
            Uf = municipio?.Uf.Sigla ?? "EX";
            return this;
        }

        public EnderBase ComPais(Pais pais)
        {
            CodigoPais = pais.CodigoBacen;
            NomePais = pais.Nome;
            return this;
        }

        public EnderBase ComCep(string cep)
        {
            this.Cep = cep.LimparEspacos();
            return this;
        }

        public EnderBase ComTelefone(string telefone)
        {
            this.Telefone = telefone.LimparEspacos();
            return this;
        }
    }
}
