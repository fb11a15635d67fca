/*
 * Builds a command frame without a checksum by wrapping the control character and the command in
 * parentheses, and keeps the timeout alongside it.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.CompanyTec
{
    public class CompanyTecComando : ICompanyTecComando
    {
        public string ComandoCompleto { get; }

        public TimeSpan TimeOut { get; }

        public CompanyTecComando(char controle, IEnumerable<char> comando, TimeSpan timeout)
        {
            // With the string "S01" as comando and 'a' as controle, the frame is "(aS01)".
            ComandoCompleto = $"({controle}{comando})";
            TimeOut = timeout;
        }
    }
}
