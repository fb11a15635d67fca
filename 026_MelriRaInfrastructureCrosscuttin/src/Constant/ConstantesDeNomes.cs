/*
 * Builds the installation's folder paths on each read rather than caching them. DiretorioPadrao
 * starts from the root of the drive that holds the system directory, and every other property
 * appends one folder name to it with Path.Combine. Nothing here checks that the folders exist.
 */
using System;
using System.IO;

namespace MelriRa.Infrastructure.Crosscutting.Constant
{
    /// <summary>
    /// Folders of the installation, all under ZenriZo\SuiteG6 on the system drive.
    /// </summary>
    public static class ConstantesDeNomes
    {
        /// <summary>
        /// Path.GetPathRoot of the system directory gives the drive root, so C:\Windows\system32
        /// yields C:\ and the result is C:\ZenriZo\SuiteG6.
        /// </summary>
        public static string DiretorioPadrao => Path.Combine(Path.GetPathRoot(Environment.SystemDirectory), "ZenriZo", "SuiteG6");

        public static string DiretorioSistema => Path.Combine(DiretorioPadrao, "Sistema");

        public static string DiretorioServidor => Path.Combine(DiretorioPadrao, "Servidor");

        public static string DiretorioMongoDB => Path.Combine(DiretorioPadrao, "MongoDB");

        public static string DiretorioSincronizador => Path.Combine(DiretorioPadrao, "Sincronizador");

        public static string DiretorioTerminalConsulta => Path.Combine(DiretorioPadrao, "TerminalConsulta");

        public static string DiretorioMicroTerminal => Path.Combine(DiretorioPadrao, "MicroTerminal");

        public static string DiretorioCardapio => Path.Combine(DiretorioPadrao, "Cardapio");

        public static string DiretorioServidorPosto => Path.Combine(DiretorioPadrao, "ServidorPosto");

        public static string DiretorioServidorSat => Path.Combine(DiretorioPadrao, "ServidorSat");
    }
}
