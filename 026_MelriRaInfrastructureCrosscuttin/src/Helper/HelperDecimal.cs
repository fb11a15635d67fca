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

        /// <summary>
        /// The value cut, not rounded, to casasDecimais places: 49.99853 to 2 places is 49.99.
        /// </summary>
        public static decimal TruncarValor(this decimal valor, int casasDecimais)
        {
            var fator = 1m;
            for (var i = 0; i < casasDecimais; i++)
                fator *= 10;

            return decimal.Truncate(valor * fator) / fator;
        }

        public static decimal TruncarDuasCasasDecimais(this decimal valor) => TruncarValor(valor, 2);

        /// <summary>
        /// The value rounded to casasDecimais places, a half going away from zero.
        /// </summary>
        public static decimal Arredondar(this decimal valor, int casasDecimais) => decimal.Round(valor, casasDecimais, System.MidpointRounding.AwayFromZero);

        public static decimal ArredondarParaDuasCasasDecimais(this decimal valor) => Arredondar(valor, 2);

        /// <summary>
        /// The value with quantidadeDecimais places and a dot, as a file field: rounded, or cut
        /// when arredondarValor is false (2.999 gives "2.99").
        /// </summary>
        public static string FormatarCampoValor(this decimal valor, int quantidadeDecimais, bool arredondarValor)
        {
            var ajustado = arredondarValor ? Arredondar(valor, quantidadeDecimais) : TruncarValor(valor, quantidadeDecimais);
            return ajustado.ToString("F" + quantidadeDecimais, CultureInfo.InvariantCulture);
        }
    }
}
