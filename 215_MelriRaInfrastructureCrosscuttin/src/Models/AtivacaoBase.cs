/*
 * Provides shared helpers for activation and deactivation models that rewrite key strings one
 * character at a time. Two ten-entry lookup lists, filled in the constructor, map digits to
 * symbols and back. Subclasses choose which list to apply. A digit sum reduces a key to a
 * four-digit string, and X/0 swaps plus a day-range check round out the rules.
 */
namespace MelriRa.Infrastructure.Crosscutting.RegistroSistema.Models
{
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Classe base com funções comuns entre os modelos de ativação e desativação
    /// </summary>
    public abstract class AtivacaoBase
    {
        /// <summary>
        /// The position in each list is the digit and the entry is its symbol; both lists hold the
        /// same ten symbols in different orders.
        /// </summary>
        protected readonly IList<string> DicionarioPar;
        protected readonly IList<string> DicionarioImpar;

        protected string SubstituirDicionarioPorChave(string chave, IList<string> dicionario)
        {
            // Each character becomes its index in the dictionary, and characters not found add
            // nothing, so the result can be shorter than the key; with DicionarioPar, "U9" becomes
            // "01".
            return chave.Aggregate(string.Empty, (current, c) => current + this.ObterIndiceNoDicionario(c.ToString(CultureInfo.InvariantCulture), dicionario));
        }

        /// <summary>
        /// Linear search where the first matching entry wins; this returns an empty string rather
        /// than throwing when nothing matches.
        /// </summary>
        private string ObterIndiceNoDicionario(string c, IList<string> dicionario)
        {
            for (var i = 0; i < dicionario.Count; i++)
            {
                if (dicionario[i] == c)
                {
                    return i.ToString(CultureInfo.InvariantCulture);
                }
            }

            return string.Empty;
        }

        protected string SubstituirChavePorDicionario(string chave, IList<string> dicionario)
        {
            // Inverse of SubstituirDicionarioPorChave: with DicionarioPar, "01" becomes "U9",
            // while characters that are not digits pass through unchanged.
            return chave.Aggregate(string.Empty, (current, c) => current + ObterValorNoDicionario(c, dicionario));
        }

        private static string ObterValorNoDicionario(char c, IList<string> dicionario)
        {
            int index;
            // Only a single digit from 0 to 9 parses here, so the index always fits the ten-entry
            // list.
            if (!int.TryParse(c.ToString(CultureInfo.InvariantCulture), out index))
            {
                return c.ToString(CultureInfo.InvariantCulture);
            }

            return dicionario[index];
        }

        /// <summary>
        /// Obtém a chave em decimal
        /// </summary>
        /// <param name="chave">Chave que terá seus valores somados</param>
        /// <returns>A soma dos valores dos caracteres da chave, com quatro dígitos</returns>
        protected string ObterChaveEmDecimal(string chave)
        {
            var soma = 0m;
            var nono = chave;

            int i = 0, iLen = nono.Length;
            for (; i < iLen; i++)
            {
                char t = nono[i];

                decimal num;

                // A character from which the helper extracts no digits adds its UTF-16 code, so
                // 'A' adds 65; a digit is parsed and adds its own value, so '1' adds 1.
                if (string.IsNullOrWhiteSpace(HelperString.ApenasNumeros(t.ToString(CultureInfo.InvariantCulture))))
                {
                    num = t;
                }
                else
                {
                    decimal.TryParse(t.ToString(), out num);
                }

                soma += num;
            }

            return HelperInteger.ToStringLeftZero((int)soma, 4);
        }

        protected void TestarLimiteDeDias(int dias)
        {
            // Only 1 through 9999 inclusive are accepted, so zero and negative values also throw.
            if (dias > 9999 || dias <= 0)
            {
                throw new Exception("Limite de dias excedido para a liberação da contra chave ou fora do período de revalidação.");
            }
        }

        /// <summary>
        /// Substitui o caractere 'X' por '0'
        /// </summary>
        /// <param name="chave">Chave que sofrerá a substituição</param>
        /// <returns>A chave alterada</returns>
        protected string SubstituirXPorZero(string chave)
        {
            // Running SubstituirZeroPorX and then this method restores a key only if that key had
            // no 'X' of its own.
            return chave.Aggregate(string.Empty, (current, c) => current + ((c == 'X') ? '0' : c));
        }

        /// <summary>
        /// Substitui o caractere '0' por 'X'
        /// </summary>
        /// <param name="chave">Chave que sofrerá a substituição</param>
        /// <returns>A chave alterada</returns>
        protected static string SubstituirZeroPorX(string chave)
        {
            return chave.Aggregate(string.Empty, (current, c) => current + ((c == '0') ? 'X' : c));
        }

        /// <summary>
        /// Inicializa o modelo base
        /// </summary>
        protected AtivacaoBase()
        {
            this.DicionarioPar = new List<string>
            {
                "U",
                "9",
                "5",
                "J",
                "L",
                "H",
                "G",
                "2",
                "C",
                "A",
            };
            this.DicionarioImpar = new List<string>
            {
                "2",
                "G",
                "H",
                "C",
                "A",
                "U",
                "9",
                "L",
                "J",
                "5",
            };
        }
    }
}
