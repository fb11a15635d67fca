/*
 * Builds two computed parts of a key: a random eight-digit numeric code from a shared
 * cryptographic generator, and a modulo-11 check digit over 43 digits.
 */
using System;
using System.Security.Cryptography;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Util
{
    public static class FormatoNumerico
    {
        private static readonly RandomNumberGenerator Gerador = RandomNumberGenerator.Create();

        /// <summary>
        /// Gera o código numérico aleatório da chave
        /// </summary>
        public static string FormatarNumericoNumero(this long numeroNf)
        {
            var numeroNFe = "00000000";
            while(numeroNFe == "00000000")
            {
                var bytes = new byte[4];
                Gerador.GetBytes(bytes);
                // The remainder lies between 0 and 99999997, so adding 1 gives 1 to 99999998,
                // padded to eight digits; for example, a remainder of 41 becomes "00000042".
                numeroNFe = (1 + (int)(BitConverter.ToUInt32(bytes, 0) % 99999998u)).ToString("00000000");
            }
            return numeroNFe;
        }

        /// <summary>
        /// Formata o digito verificador da chave
        /// </summary>
        public static int FormatarNumericoDigitoVerificador(string chave)
        {
            var digitoVerificador = -1;
            // The weights run 4, 3, 2 and then 9 down to 2 repeatedly, so the last key digit gets
            // weight 2.
            const string sequencia = "4329876543298765432987654329876543298765432";
            if (chave.Length == 43)
            {
                var soma = 0;
                try
                {
                    for (var i = 0; i < 43; i++)
                    {
                        soma += Convert.ToInt32(chave.Substring(i, 1)) *
                                Convert.ToInt32(sequencia.Substring(i, 1));
                    }
                    var modulo = soma % 11;
                    digitoVerificador = 11 - modulo;
                    // A remainder of 0 or 1 would give 11 or 10, so the digit becomes 0 instead.
                    // For example, a sum of 105 leaves 6 and gives 5.
                    if (soma % 11 < 2)
                        digitoVerificador = 0;
                }
                catch (Exception)
                {
                    // A non-digit character makes Convert.ToInt32 throw, which gives -1, the same
                    // result as a key that is not 43 characters long.
                    digitoVerificador = -1;
                }
            }
            return digitoVerificador;
        }

    }
}
