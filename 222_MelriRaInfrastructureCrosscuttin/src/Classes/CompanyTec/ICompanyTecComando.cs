/*
 * Command contract giving the full command string and a TimeSpan limit.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.CompanyTec
{
    public interface ICompanyTecComando
    {
         string ComandoCompleto { get; }

         TimeSpan TimeOut { get; }
    }
}
