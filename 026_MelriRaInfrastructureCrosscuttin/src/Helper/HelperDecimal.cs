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
<<<<<<< HEAD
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
=======
        /// The amount cut, not rounded, to two decimal places: 2.999 gives 2.99.
        /// </summary>
        public static decimal TruncarDuasCasasDecimais(this decimal valor)
        {
            return decimal.Truncate(valor * 100m) / 100m;
        }

        /// <summary>
        /// The amount rounded to two decimal places, halves away from zero: 1.005 gives 1.01.
        /// </summary>
        public static decimal ArredondarParaDuasCasasDecimais(this decimal valor)
        {
            return decimal.Round(valor, 2, System.MidpointRounding.AwayFromZero);
        }
>>>>>>> base-services
    }
}
