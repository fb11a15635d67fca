/*
 * Builds a command frame that carries a two-hex-digit checksum just before the closing
 * parenthesis, and keeps the timeout alongside it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.CompanyTec
{
    public class CompanyTecComandoCheckSum : ICompanyTecComando
    {
        public string CheckSum { get; }

        public string ComandoCompleto { get; }

        public TimeSpan TimeOut { get; }

        public CompanyTecComandoCheckSum(char controle, IEnumerable<char> comando, TimeSpan timeout)
        {
            // Adds the character codes of controle and of every comando character as an int,
            // writes the total in uppercase hex and keeps only its last two digits. For 'A' and
            // "ZZZ", 65 + 270 = 335 = 0x14F, so the checksum is "4F".
            var expression = controle + comando.Sum(c => c);
            var hexcode = expression.ToString("X");
            CheckSum = hexcode.Substring(hexcode.Length - 2, 2);

            // In that example the frame is "(AZZZ4F)".
            ComandoCompleto = $"({controle}{comando}{CheckSum})";
            TimeOut = timeout;
        }
    }
}
