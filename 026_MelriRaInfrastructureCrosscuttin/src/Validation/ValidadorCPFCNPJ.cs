using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Validation
{
    /// <summary>
    /// Check digits of the Brazilian taxpayer numbers: CPF (11 digits) and CNPJ (14 digits), with or
    /// without their marks.
    /// </summary>
    public static class ValidadorCPFCNPJ
    {
        /// <summary>
        /// Whether the number is a CPF or a CNPJ whose two check digits (modulo 11) hold; a number of
        /// any other length, or of one repeated digit, is not.
        /// </summary>
        public static bool ValidarCpfCnpj(this string numero)
        {
            var digitos = (numero ?? string.Empty).Where(char.IsDigit).Select(c => c - '0').ToArray();
            if (digitos.Length != 11 && digitos.Length != 14 || digitos.Distinct().Count() == 1)
                return false;

            var corpo = digitos.Length - 2;
            return digitos[corpo] == DigitoVerificador(digitos, corpo) && digitos[corpo + 1] == DigitoVerificador(digitos, corpo + 1);
        }

        /// <summary>
        /// The check digit of the first quantidade digits: CPF weights run down from quantidade + 1
        /// to 2, CNPJ weights from 2 to 9 repeating from the right.
        /// </summary>
        private static int DigitoVerificador(int[] digitos, int quantidade)
        {
            var soma = 0;
            for (var i = 0; i < quantidade; i++)
            {
                var peso = digitos.Length == 11 ? quantidade + 1 - i : 2 + (quantidade - 1 - i) % 8;
                soma += digitos[i] * peso;
            }

            var resto = soma % 11;
            return resto < 2 ? 0 : 11 - resto;
        }
    }
}
