/*
 * Describes one payment component, serialized as tpComp, vComp and xComp, through fluent Com
 * methods that each update this instance and return a copy from Build; the amount lives in a
 * private decimal and reaches XML only as a formatted string.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Pagamentos
{
    public class Comp
    {
        private decimal _valor;

        private Comp()
        {

        }

        private Comp(string tipo, decimal valor, string descricao)
        {
            Tipo = tipo;
            _valor = valor;
            Descricao = descricao;
        }

        [XmlElement(ElementName = "tpComp")]
        public string Tipo { get; set; }
        [XmlElement(ElementName = "vComp")]
        public string Valor
        {
            // Two decimals in invariant format, so 1234.5 is written as "1234.50" whatever the
            // thread culture is.
            get => _valor.ToString("F2", CultureInfo.InvariantCulture);
            // Only digits and a decimal point are allowed, so a sign, a thousands separator or
            // surrounding spaces throw FormatException on read.
            set => _valor = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }
        [XmlElement(ElementName = "xComp")]
        public string Descricao { get; set; }

        protected Comp Build()
        {
            return new Comp(
                Tipo,
                _valor,
                Descricao
                );
        }

        public static Comp Criar() => new Comp();

        public Comp ComTipo(int tipo) => new Func<Comp>(() =>
        {
            // Pads to at least two digits: 1 becomes "01", while 123 stays "123".
            Tipo = tipo.ToString("00");
            return Build();
        })();

        public Comp ComValor(decimal valor) => new Func<Comp>(() =>
        {
            _valor = valor;
            return Build();
        })();

        public Comp ComDescricao(string descricao) => new Func<Comp>(() =>
        {
            Descricao = HelperString.LimparEspacos(descricao);
            return Build();
        })();
    } //Comp
}
