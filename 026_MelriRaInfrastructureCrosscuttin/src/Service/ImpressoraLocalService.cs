using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Service
{
    /// <summary>
    /// The printers installed on this machine, by name.
    /// </summary>
    public static class ImpressoraLocalService
    {
        public static IEnumerable<string> ObterListaDeImpressorasDaMaquina()
        {
            return PrinterSettings.InstalledPrinters.Cast<string>().ToList();
        }

        /// <summary>
        /// Whether a printer of that name (any case) is installed.
        /// </summary>
        public static bool ValidarImpressora(string nome)
        {
            return !string.IsNullOrWhiteSpace(nome)
                && ObterListaDeImpressorasDaMaquina().Any(impressora => string.Equals(impressora, nome, StringComparison.OrdinalIgnoreCase));
        }
    }
}
