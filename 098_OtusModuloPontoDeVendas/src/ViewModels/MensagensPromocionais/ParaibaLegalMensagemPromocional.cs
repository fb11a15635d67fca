/*
 * Builds a three-line block: two fixed headings and a code line. The code line combines the state
 * registration, the date as ddMMyyyy, COO padded to six digits, and the total with separators
 * stripped. Each Com method stores its value and immediately returns a new instance through Build,
 * which copies all four fields. Chained calls accumulate values, and only the final returned
 * object has lines reflecting every value set.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais
{
    /// <summary>
    /// Classe responsável pela geração da mensagem promocional que deve ser impressa no cupom fical fiscal caso o usuário seja Paraibano e caso necessite participar do ProGrama Paraiba Legal.
    /// </summary>
    public class ParaibaLegalMensagemPromocional : MensagemPromocional, IMensagemPromocional
    {
        private decimal _total;
        private string _ie;
        private DateTime _data;
        private int _coo;

        protected ParaibaLegalMensagemPromocional()
        {
        }

        /// <summary>
        /// Values not yet set fall back to the defaults. Before ComData, the date prints as
        /// "01010001" and COO as "000000".
        /// </summary>
        protected ParaibaLegalMensagemPromocional(decimal total = 0, string ie = "", DateTime data = new DateTime(), int coo = 0)
        {
            _total = total;
            _ie = ie;
            _data = data;
            _coo = coo;

            var totalNota = string.Empty;

            try
            {
                // Formats the total with two decimals in the current culture, then removes the
                // culture's currency group and decimal separators. For example, 1234.50 under
                // pt-BR gives "1.234,50" and then "123450". Any exception leaves totalNota empty,
                // and the line is still written.
                totalNota = _total.ToString("n2").Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyGroupSeparator, string.Empty).Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, string.Empty);
                // Removes a single leading zero, so 0.75 becomes "075" and then "75", and a zero
                // total becomes "00".
                totalNota = totalNota.StartsWith("0") ? totalNota.Remove(0, 1) : totalNota;
            }
            catch (Exception)
            {
            }

            AdicionarLinha("PARAÍBA LEGAL - RECEITA CIDADÃ");
            AdicionarLinha("TORPEDO PREMIADO:");
            // The registration is passed through HelperString.ApenasNumeros before being joined
            // with the date, COO and total by single spaces.
            AdicionarLinha($"{HelperString.ApenasNumeros(_ie)} {_data.Date:ddMMyyyy} {_coo:000000} {totalNota}");
        }

        /// <summary>
        /// Índice de controle de posição de ordenação da mensagem promocional em relação as demais.
        /// </summary>
        public int Indice => 5;

        public static ParaibaLegalMensagemPromocional Criar()
        {
            return new ParaibaLegalMensagemPromocional();
        }

        public ParaibaLegalMensagemPromocional ComTotal(decimal total)
        {
            _total = total;
            return Build();
        }

        public ParaibaLegalMensagemPromocional ComIe(string ie)
        {
            _ie = ie;
            return Build();
        }

        public ParaibaLegalMensagemPromocional ComData(DateTime data)
        {
            _data = data;
            return Build();
        }

        public ParaibaLegalMensagemPromocional ComCoo(int coo)
        {
            _coo = coo;
            return Build();
        }

        /// <summary>
        /// Kept private, so callers only receive new instances through the Com methods.
        /// </summary>
        private ParaibaLegalMensagemPromocional Build()
        {
            return new ParaibaLegalMensagemPromocional(_total, _ie, _data, _coo);
        }
    }
}
