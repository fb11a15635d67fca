/*
 * Development helpers for the converter. They sync a fixed set of library DLLs and the IBPT
 * archive from the build output folder, found through the DEBUGVS environment variable, into the
 * source tree under SOURCEVS. VerInfo checks that info.dat exists beside the executable. CopyDlls
 * and VerInfo call Application.Current.Shutdown, so they need a running WPF Application.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace TalriBex.Infra
{
    public class InfraLibrary
    {
        /// <summary>
        /// Builds a new list on each access. CopyDlls expects every name to exist in the debug
        /// folder; a missing one makes File.Copy throw.
        /// </summary>
        private static IList<string> Nomes
        {
            get
            {
                return new List<string>
                {
                   "MelriRa.Domain.Core.dll",
                   "MelriRa.Domain.Main.dll",
                   "MelriRa.Infrastructure.Crosscutting.Concentrador.dll",
                   "MelriRa.Infrastructure.Crosscutting.Criptografia.dll",
                   "MelriRa.Infrastructure.Crosscutting.dll",
                   "MelriRa.Infrastructure.Crosscutting.EfdContribuicao.dll",
                   "MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.dll",
                   "MelriRa.Infrastructure.Crosscutting.NetFramework.dll",
                   "MelriRa.Infrastructure.Crosscutting.DFe.dll",
                   "MelriRa.Infrastructure.Crosscutting.RegistroSistema.dll",
                   "MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.dll",
                   "MelriRa.Infrastructure.Crosscutting.Sintegra.dll",
                   "MelriRa.Infrastructure.Crosscutting.SpedFiscal.dll",
                   "MelriRa.Infrastructure.Crosscutting.Boleto.dll",
                   "MelriRa.Infrastructure.Crosscutting.Farmacia.dll",
                   "MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.dll",
                   "MelriRa.Infrastructure.Data.Core.dll",
                   "MelriRa.Infrastructure.Data.Main.dll",
                   "MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.dll",
                };
            }
        }

        public static void CopyDlls()
        {
            // An unset variable becomes an empty string in the concatenation, so the path starts
            // at the drive root.
            var destDebugVs = Environment.GetEnvironmentVariable("DEBUGVS") + @"\Geracao_6\Servidor";
            var destSourceVs = Environment.GetEnvironmentVariable("SOURCEVS") + @"\Conversor_Geracao_6\TalriBex\TalriBex.Infra\Libraries";

            // The sync runs only when both folders exist; otherwise nothing is copied and the
            // application keeps running.
            if (!(Directory.Exists(destDebugVs) && Directory.Exists(destSourceVs)))
            {
                return;
            }

            var copiou = false;

            foreach (var nome in Nomes)
            {
                var origem = destDebugVs + @"\" + nome;
                var destino = destSourceVs + @"\" + nome;

                var dataModificacaoDebug = File.GetLastWriteTime(origem);

                var dataModificacaoSource = File.GetLastWriteTime(destino);

                // Any difference in write time, older or newer, triggers the copy. A missing
                // destination returns a fixed placeholder time, so it is always copied.
                if (dataModificacaoDebug == dataModificacaoSource)
                {
                    continue;
                }

                File.Copy(origem, destino, true);
                copiou = true;
            }

            // Shuts down only when at least one DLL changed, so the converter is rebuilt against
            // the new libraries before it runs.
            if (!copiou)
            {
                return;
            }

            Console.WriteLine(@"Dlls do projeto MelriRa foram atualizas, build novamente para executar o conversor.");
            Application.Current.Shutdown();
        }

        public static void VerInfo()
        {
            // Without info.dat the user is warned and the application is shut down.
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"\info.dat"))
            {
                MessageBox.Show("Info.dat n\u00E3o encontrado\nInsira info.dat do cliente na pasta do CONVERSOR e reinicie o programa", "Conversor Zenrizo", MessageBoxButton.OK, MessageBoxImage.Warning);
                Application.Current.Shutdown();
            }
        }

        public static void CopyIbpt()
        {
            var destDebugVs = Environment.GetEnvironmentVariable("DEBUGVS") + @"\Geracao_6\Servidor\IBPT";
            var destSourceVs = Environment.GetEnvironmentVariable("SOURCEVS") + @"\Conversor_Geracao_6\TalriBex\TalriBex";
            // The archive goes into the Release output, not the project folder.
            destSourceVs += @"\bin\Release\IBPT";

            if (!(Directory.Exists(destDebugVs) && Directory.Exists(destSourceVs)))
            {
                return;
            }

            try
            {

                var origem = destDebugVs + @"\IBPT.zip";
                var destino = destSourceVs + @"\IBPT.zip";

                // Overwrites any existing IBPT.zip.
                File.Copy(origem, destino, true);
            }
            catch (Exception ex )
            {

                // The exception is logged to the console and rethrown with its original stack
                // trace.
                Console.WriteLine(ex);
                throw;
            }



        }


    }
}
