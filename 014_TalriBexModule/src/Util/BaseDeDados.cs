/*
 * Builds the install directories, service names and executable paths the module uses. Non-debug
 * directories sit under ZenriZo\SuiteG6 on the drive root of the Windows system directory, while
 * debug paths start from the DEBUGVS process environment variable. The Debug flag is set once, at
 * type initialisation, from the working directory, and it switches the server directory and the
 * synchronizer name to development values.
 */
using System.IO;

namespace TalriBex.Module.Util
{
    public class BaseDeDados
    {
        /// <summary>
        /// For example, a system directory of C:\Windows\system32 gives the root "C:\", so
        /// DiretorioPadrao becomes "C:\ZenriZo\SuiteG6".
        /// </summary>
        private static string UnidadePadrao => Path.GetPathRoot(System.Environment.SystemDirectory);
        private static string DiretorioPadrao => Path.Combine(UnidadePadrao, "ZenriZo", "SuiteG6");


        public static string DiretorioMongoDb
        {
            get
            {
                return Path.Combine(DiretorioPadrao, "MongoDB", "bin");
            }
        }

        public static string DiretorioCopiaSeguranca
        {
            get
            {
                return Path.Combine(DiretorioPadrao, "Servidor", "Backup", "Backup_Conversor");
            }
        }

        public static string DiretorioServidor
        {
            get
            {
                // In Debug the result is DEBUGVS followed by \Geracao_6\Servidor\ with a trailing
                // backslash; if DEBUGVS is unset, string.Format turns the null into an empty
                // string, giving \Geracao_6\Servidor\.
                return Debug ?
                    string.Format("{0}\\Geracao_6\\Servidor\\", System.Environment.GetEnvironmentVariable("DEBUGVS", System.EnvironmentVariableTarget.Process)) :
                    Path.Combine(DiretorioPadrao, "Servidor");
            }
        }

        private static string DiretorioSincronizadorDebug =>
                    string.Format("{0}\\Geracao_6\\SincronizadorService\\", 
                        System.Environment.GetEnvironmentVariable("DEBUGVS", System.EnvironmentVariableTarget.Process));

        public static string DiretorioDados
        {
            get
            {
                return Path.Combine(DiretorioPadrao, "Dados");
            }
        }

        public static string MongoDb => "MongoDBZenrizo";
        public static string Servidor => "ServidorG6";
        public static string Sincronizador
        {
            get
            {
                return Debug ? "SincronizadorG6" : "SincronizadorZenrizo";
            }
        }
        public static string ServidorExe => string.Format("{0}\\{1}.exe", DiretorioServidor, Servidor);
        public static string SincronizadorExe => $"{DiretorioSincronizadorDebug}\\SincronizadorG6.exe";

        /// <summary>
        /// Case-sensitive substring test on the whole working directory path, so a folder
        /// containing "Debug" at any level sets the flag.
        /// </summary>
        public static bool Debug = Directory.GetCurrentDirectory().Contains("Debug");
    }
}
