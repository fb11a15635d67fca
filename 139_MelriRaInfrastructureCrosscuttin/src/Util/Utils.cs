using System;
using System.Globalization;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Util
{
    /// <summary>
    /// The rules the slips and the bank files rest on: the FEBRABAN check digits (módulo 10 and
    /// módulo 11), the due-date factor, and the fixed-width fields of the files.
    /// </summary>
    public static class Utils
    {
        private static readonly DateTime DataBaseFatorVencimento = new DateTime(1997, 10, 7);

        public static string RetornarDescricao(System.Enum valor) => valor.RetornarDescricao();

        /// <summary>
        /// Módulo 10: from the right, digits weighted 2, 1, 2, ...; a product above 9 counts as the
        /// sum of its digits; the check digit is what takes the sum to the next ten (0 for a ten).
        /// </summary>
        public static int Modulo10(string numero)
        {
            var soma = 0;
            var peso = 2;
            foreach (var c in numero.Reverse())
            {
                var produto = (c - '0') * peso;
                soma += produto > 9 ? produto - 9 : produto;
                peso = peso == 2 ? 1 : 2;
            }

            return (10 - soma % 10) % 10;
        }

        /// <summary>
        /// The weighted sum of módulo 11: from the right, digits weighted 2 up to pesoMaximo, then 2
        /// again.
        /// </summary>
        public static int SomaModulo11(string numero, int pesoMaximo = 9)
        {
            var soma = 0;
            var peso = 2;
            foreach (var c in numero.Reverse())
            {
                soma += (c - '0') * peso;
                peso = peso == pesoMaximo ? 2 : peso + 1;
            }

            return soma;
        }

        /// <summary>
        /// The check digit of a bar code (módulo 11, weights 2 to 9): 11 less the remainder, and 1
        /// where that gives 0, 10 or 11.
        /// </summary>
        public static int Modulo11CodigoBarras(string numero)
        {
            var digito = 11 - SomaModulo11(numero) % 11;
            return digito == 0 || digito == 10 || digito == 11 ? 1 : digito;
        }

        /// <summary>
        /// Days from 7 October 1997 to the due date, in four digits. The factor reached 9999 on 21
        /// February 2025 and started again at 1000 on the next day.
        /// </summary>
        public static int FatorVencimento(DateTime vencimento)
        {
            var dias = (vencimento.Date - DataBaseFatorVencimento).Days;
            if (dias < 1000)
                throw new ArgumentException("Data de vencimento anterior ao início do fator de vencimento.");

            return dias <= 9999 ? dias : (dias - 10000) % 9000 + 1000;
        }

        /// <summary>
        /// Only the digits, filled with zeros on the left to tamanho and cut to its last tamanho.
        /// </summary>
        public static string Numerico(string valor, int tamanho)
        {
            var digitos = (valor ?? string.Empty).ApenasNumeros().PadLeft(tamanho, '0');
            return digitos.Substring(digitos.Length - tamanho);
        }

        public static string Numerico(long valor, int tamanho) => Numerico(valor.ToString(CultureInfo.InvariantCulture), tamanho);

        /// <summary>
        /// The amount in cents, filled with zeros on the left to tamanho.
        /// </summary>
        public static string Valor(decimal valor, int tamanho) => Numerico(((long)decimal.Round(valor * 100m, 0, MidpointRounding.AwayFromZero)).ToString(CultureInfo.InvariantCulture), tamanho);

        /// <summary>
        /// Text in capitals without accents, filled with spaces on the right and cut to tamanho.
        /// </summary>
        public static string Alfanumerico(string valor, int tamanho)
        {
            var texto = (valor ?? string.Empty).RemoverAcentos().ToUpperInvariant().PadRight(tamanho);
            return texto.Substring(0, tamanho);
        }

        public static string Data(DateTime? data) => data.HasValue && data.Value > DateTime.MinValue ? data.Value.ToString("ddMMyyyy") : "00000000";

        public static decimal LerValor(string campo) => decimal.TryParse(campo, NumberStyles.None, CultureInfo.InvariantCulture, out var centavos) ? centavos / 100m : 0m;

        public static DateTime LerData(string campo) => DateTime.TryParseExact(campo, "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var data) ? data : DateTime.MinValue;
    }
}
