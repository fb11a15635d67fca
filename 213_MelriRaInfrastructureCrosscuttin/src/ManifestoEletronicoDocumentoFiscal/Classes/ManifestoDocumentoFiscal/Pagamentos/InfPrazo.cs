/*
 * Describes one installment of a term payment, serialized as nParcela, dVenc and vParcela; each
 * Com method stores one value on this instance and returns a copy from Build.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Pagamentos
{
    public class InfPrazo
    {
        private decimal _valor;

        private InfPrazo()
        {

        }

        private InfPrazo(
            string parcela,
            string vencimento,
            decimal valor
            )
        {
            Parcela = parcela;
            Vencimento = vencimento;
            _valor = valor;
        }
        [XmlElement(ElementName = "nParcela")]
        public string Parcela { get; set; }
        [XmlElement(ElementName = "dVenc")]
        public string Vencimento { get; set; }
        [XmlElement(ElementName = "vParcela")]
        public string Valor
        {
            // Two decimals in invariant culture, so 250.5 is written as "250.50"; on read, only
            // digits and a decimal point are accepted.
            get => _valor.ToString("F2", CultureInfo.InvariantCulture);
            set => _valor = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }


        protected InfPrazo Build()
        {
            return new InfPrazo(
                Parcela,
                Vencimento,
                _valor
                );
        }

        public static InfPrazo Criar() => new InfPrazo();

        public InfPrazo ComParcela(int parcela) => new Func<InfPrazo>(() =>
        {
            // Pads to three digits: installment 1 becomes "001" and 12 becomes "012".
            Parcela = parcela.ToString("000");
            return Build();
        })();

        public InfPrazo ComVencimento(DateTime vencimento) => new Func<InfPrazo>(() =>
        {
            // Keeps only the date part in year-month-day order; any time of day is dropped.
            Vencimento = vencimento.ToString("yyyy-MM-dd");
            return Build();
        })();

        public InfPrazo ComValor(decimal valor) => new Func<InfPrazo>(() =>
        {
            _valor = valor;
            return Build();
        })();
    } //InfPrazo
}
