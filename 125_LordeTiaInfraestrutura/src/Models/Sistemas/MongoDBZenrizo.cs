/*
 * Installs, updates and removes a MongoDB server run as a Windows service, working in folders
 * under the default directory. Instalar stops and removes any existing service, moves the bin
 * folder for the OS bitness into place, clears the journal on 32-bit systems, registers the
 * service with mongod.exe and starts it. Atualizar works only on 64-bit systems: it stops the
 * service, moves three staged files over the installed ones, deletes the staging folder and
 * restarts the service. Errors in starting, stopping, registering and removing the service are
 * swallowed, and fixed two-second pauses separate the steps.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;

namespace LordeTia.Infraestrutura.Models.Sistemas
{
    /// <summary>
    /// Manages the database as a Windows service named MongoDBZenrizo under the default directory.
    /// </summary>
    public class MongoDBZenrizo : IMongoDbZenrizo
    {
        /// <summary>
        /// Used to find the service when starting and stopping it; RemoveService passes the same
        /// name as a literal.
        /// </summary>
        private const string ServiceName = "MongoDBZenrizo";
        private static readonly string DiretorioSistema = Path.Combine(ConstantesDeNomes.DiretorioPadrao, "MongoDB");
        /// <summary>
        /// Folder that Atualizar reads updated files from and then deletes.
        /// </summary>
        private static readonly string DiretorioSistemaCopia = Path.Combine(ConstantesDeNomes.DiretorioPadrao, "MongoDB", "Copia");

        private readonly string _diretorioDados = Path.Combine(ConstantesDeNomes.DiretorioPadrao, "Dados");
        /// <summary>
        /// The log folder sits inside the system folder, so creating it also creates the MongoDB
        /// folder if that is missing.
        /// </summary>
        private readonly string _diretorioLog = Path.Combine(DiretorioSistema, "log");

        public MongoDBZenrizo()
        {
            // Runs at construction, so the data and log folders exist before any service step.
            CriarDiretorios();
        }

        private void CriarDiretorios()
        {
            if (!Directory.Exists(_diretorioDados))
            {
                Directory.CreateDirectory(_diretorioDados);
            }
            if (!Directory.Exists(_diretorioLog))
            {
                Directory.CreateDirectory(_diretorioLog);
            }
        }

        public void Atualizar()
        {
            // On 32-bit systems the update does nothing at all; it does not even restart the
            // service.
            if (!Environment.Is64BitOperatingSystem)
            {
                return;
            }

            // The service is stopped first so the files in bin are not in use while they are
            // replaced.
            StopMongoDb();

            // Atualiza MongoDrdl
            if (File.Exists(Path.Combine(DiretorioSistemaCopia, "install64", "mongodrdl.exe")))
            {
                // File.Move fails if the target exists, so the old file is deleted first; each
                // file below uses the same delete-then-move pattern.
                if (File.Exists(Path.Combine(DiretorioSistema, "bin", "mongodrdl.exe")))
                {
                    File.Delete(Path.Combine(DiretorioSistema, "bin","mongodrdl.exe"));
                }

                File.Move(Path.Combine(DiretorioSistemaCopia, "install64", "mongodrdl.exe"), Path.Combine(DiretorioSistema, "bin", "mongodrdl.exe"));
            }

            // Atualiza libeay32
            if (File.Exists(Path.Combine(DiretorioSistemaCopia, "install64", "libeay32.dll")))
            {
                if (File.Exists(Path.Combine(DiretorioSistema, "bin", "libeay32.dll")))
                {
                    File.Delete(Path.Combine(DiretorioSistema, "bin", "libeay32.dll"));
                }

                File.Move(Path.Combine(DiretorioSistemaCopia, "install64", "libeay32.dll"), Path.Combine(DiretorioSistema, "bin", "libeay32.dll"));
            }

            // Atualiza mongod.conf
            if (File.Exists(Path.Combine(DiretorioSistemaCopia, "mongod.conf")))
            {
                if (File.Exists(Path.Combine(DiretorioSistema, "mongod.conf")))
                {
                    File.Delete(Path.Combine(DiretorioSistema, "mongod.conf"));
                }

                File.Move(Path.Combine(DiretorioSistemaCopia, "mongod.conf"), Path.Combine(DiretorioSistema, "mongod.conf"));
            }

            // The recursive delete also removes any staged files that were not moved above.
            Directory.Delete(DiretorioSistemaCopia, true);

            Thread.Sleep(2000);

            StartMongoDb();
        }

        public void Instalar()
        {
            CriarDiretorios();

            // Stops and removes any existing service so that the registration below starts from a
            // clean state.
            Desinstalar();

            // Must run before InstallService, which starts mongod.exe from the new bin folder.
            AtualizarDiretorios();

            VerificarJournal();

            InstallService();

            StartMongoDb();
        }

        private void AtualizarDiretorios()
        {
            // Old binaries are removed so the chosen install folder can be renamed to bin.
            if (Directory.Exists(Path.Combine(DiretorioSistema, "bin")))
            {
                Directory.Delete(Path.Combine(DiretorioSistema, "bin"), true);
            }

            var pastaOrigem = Path.Combine(DiretorioSistema, "install32");

            // The archive holds both install32 and install64; the folder that does not match the
            // OS is deleted and the other becomes bin.
            if (Environment.Is64BitOperatingSystem)
            {
                Directory.Delete(Path.Combine(DiretorioSistema, "install32"), true);

                pastaOrigem = Path.Combine(DiretorioSistema, "install64");
            }
            else
            {
                Directory.Delete(Path.Combine(DiretorioSistema, "install64"), true);

                pastaOrigem = Path.Combine(DiretorioSistema, "install32");
            }

            Directory.Move(pastaOrigem, Path.Combine(DiretorioSistema, "bin"));

            Thread.Sleep(2000);
        }

        private void VerificarJournal()
        {
            // Journal cleanup runs only on 32-bit systems, to match the --nojournal flag that
            // InstallService adds there.
            if (Environment.Is64BitOperatingSystem)
            {
                return;
            }

            var pastaJournal = Path.Combine(_diretorioDados, "journal");

            if (!Directory.Exists(pastaJournal))
            {
                return;
            }

            Directory.Delete(pastaJournal, true);

            // The lock file is checked only when a journal folder was found and removed.
            var arquivoLock = Path.Combine(_diretorioDados, "mongod.lock");

            if (File.Exists(arquivoLock))
            {
                File.Delete(arquivoLock);
            }
        }

        private void InstallService()
        {
            try
            {
                // Adicionado configurações de storageEngine e noJournal somente para 32bits.
                var noJournalParameter = " --install --quiet";
                if (!Environment.Is64BitOperatingSystem)
                {
                    // On 32-bit systems the service uses the mmapv1 storage engine without
                    // journaling and flushes to disk every second.
                    noJournalParameter = " --install --storageEngine=mmapv1 --nojournal --syncdelay=1 --quiet";
                }
                var p = new Process
                {
                    StartInfo =
                    {
                        FileName = Path.Combine(DiretorioSistema, "bin", "mongod.exe"),
                        Arguments = $"--config {Path.Combine(DiretorioSistema, "mongod.conf")}" + noJournalParameter,
                        UseShellExecute = false,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        RedirectStandardInput = true,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        CreateNoWindow = false
                    }
                };

                p.Start();

                // Waits for mongod to finish registering before StartMongoDb runs; if this step
                // fails, the error is ignored.
                p.WaitForExit();
            }
            catch
            {
                // ignored
            }
        }

        private void StartMongoDb()
        {
            try
            {
                // Targets the local machine and waits up to five seconds for Running; a timeout or
                // a missing service is swallowed.
                using (var service = new ServiceController())
                {
                    service.MachineName = ".";
                    service.ServiceName = ServiceName;
                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(5.0));
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Factory used by MongoDb; like the constructor, it creates the folders.
        /// </summary>
        public static MongoDBZenrizo Criar()
        {
            return new MongoDBZenrizo();
        }

        public void Desinstalar()
        {
            StopMongoDb();

            RemoveService();
        }

        private void StopMongoDb()
        {
            try
            {
                // Looks the service up first, so a missing service gives null and the Stop calls
                // are skipped.
                using (var service = ServiceController.GetServices(".").FirstOrDefault(s => s.ServiceName == ServiceName))
                {
                    service?.Stop();

                    // Waits up to five seconds for Stopped, then pauses two more seconds in any
                    // case.
                    service?.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(5.0));

                    Thread.Sleep(2000);
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private void RemoveService()
        {
            try
            {
                var p = new Process
                {
                    StartInfo =
                    {
                        FileName = Path.Combine(DiretorioSistema, "bin", "mongod.exe"),
                        Arguments = " --remove --serviceName MongoDBZenrizo",
                        UseShellExecute = false,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        RedirectStandardInput = true,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        CreateNoWindow = false
                    }
                };

                p.Start();

                p.WaitForExit();

                p.Close();

                // Gives the service manager time to finish removal before the next step.
                Thread.Sleep(2000);
            }
            catch (Exception)
            {
                // ignored
            }
        }
    }
}
