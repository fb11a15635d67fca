/*
 * Wraps a decimal amount and formats it as Brazilian real currency text.
 */
using System.Globalization;

namespace CardapioService.Models
{
    public class Moeda
    {
        public Moeda(decimal valor)
        {
            Valor = valor;
        }

        public Moeda(string valor)
        {
            // The string is parsed with the thread's current culture, so the decimal separator
            // follows that culture, not pt-BR.
            Valor = System.Convert.ToDecimal(valor);
        }

        public decimal Valor { get; set; }

        public string Formatado => string.Format(new CultureInfo("pt-BR"), "{0:C}", Valor);
    }
}
