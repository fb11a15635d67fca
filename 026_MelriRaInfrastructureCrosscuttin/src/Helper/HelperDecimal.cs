using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    public static class HelperDecimal
    {
        private static readonly CultureInfo Brasil = new CultureInfo("pt-BR");

        /// <summary>
        /// The amount in Brazilian notation with the given decimal places, such as 1.234,50. With
        /// removerFormatacao only the digits stay (123450); a tamanho above zero pads the result
        /// with zeros on the left to that width.
        /// </summary>
        public static string FormatarCampoValor(this decimal valor, int casasDecimais = 2, int tamanho = 0, bool removerFormatacao = false)
        {
            var texto = valor.ToString("N" + casasDecimais, Brasil);
            if (removerFormatacao)
                texto = texto.Replace(".", string.Empty).Replace(",", string.Empty);
            return tamanho > 0 ? texto.PadLeft(tamanho, '0') : texto;
        }
    }
}
