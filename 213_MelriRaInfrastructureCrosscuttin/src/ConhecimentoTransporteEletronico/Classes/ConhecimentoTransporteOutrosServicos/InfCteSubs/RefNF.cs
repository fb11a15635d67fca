/*
 * Describes a referenced fiscal note by issuer CNPJ or CPF, model, series, subseries, number,
 * value and issue date, built by chaining Com methods after Criar. Value and date are held as
 * typed properties and reach XmlSerializer through string wrappers that format on write and parse
 * on read.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCteSubs
{
    public class RefNF
    {
        [XmlElement(ElementName = "CNPJ")] public string Cnpj { get; set; }

        [XmlElement(ElementName = "CPF")] public string Cpf { get; set; }

        [XmlElement(ElementName = "mod")] public string Modelo { get; set; }

        [XmlElement(ElementName = "serie")] public string Serie { get; set; }

        [XmlElement(ElementName = "subserie")] public string SubSerie { get; set; }

        /// <summary>
        /// Being an int, nro is always written, as 0 when never set.
        /// </summary>
        [XmlElement(ElementName = "nro")] public int Numero { get; set; }

        [XmlIgnore] public decimal Valor { get; set; }

        [XmlElement(ElementName = "valor")]
        public string stringvalor
        {
            // Always written with two decimals and a dot, so 1234.5 becomes 1234.50 whatever the
            // current culture.
            get { return Valor.ToString("F2", CultureInfo.InvariantCulture); }
            // Parsing allows only digits and a decimal point, so a sign, a thousands separator or
            // surrounding spaces make decimal.Parse throw FormatException.
            set { Valor = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore] public DateTime DataEmissao { get; set; }

        [XmlElement(ElementName = "dEmi")]
        public string stringdEmi
        {
            // Date only, as yyyy-MM-dd; an unset DateTime.MinValue yields null, so dEmi is
            // omitted.
            get { return DataEmissao != DateTime.MinValue ? String.Format("{0:yyyy-MM-dd}", DataEmissao) : null; }
            // Reading XML passes the text to FormatoDataHora.FormatarData with '-' as the
            // separator.
            set { DataEmissao = FormatoDataHora.FormatarData(value, '-'); }
        }

        public static RefNF Criar()
        {
            return new RefNF();
        }

        /// <summary>
        /// CNPJ and CPF are stored as given, without LimparEspacos, unlike the text fields set
        /// below.
        /// </summary>
        public RefNF ComCnpj(string cnpj)
        {
            Cnpj = cnpj;
            return this;
        }

        public RefNF ComCpf(string cpf)
        {
            Cpf = cpf;
            return this;
        }

        public RefNF ComModelo(string modelo)
        {
            Modelo = HelperString.LimparEspacos(modelo);
            return this;
        }

        public RefNF ComSerie(string serie)
        {
            Serie = HelperString.LimparEspacos(serie);
            return this;
        }

        public RefNF ComSubSerie(string subSerie)
        {
            SubSerie = HelperString.LimparEspacos(subSerie);
            return this;
        }

        public RefNF ComNumero(int numero)
        {
            Numero = numero;
            return this;
        }

        public RefNF ComValor(decimal valor)
        {
            Valor = valor;
            return this;
        }

        public RefNF ComDataEmissao(DateTime dataEmissao)
        {
            DataEmissao = dataEmissao;
            return this;
        }
    }
}
