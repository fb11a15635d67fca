/*
 * Installs, updates and removes the Master Remote component. Install and update both unpack a
 * bundled archive into the server folder, then run the installer it contains silently and delete
 * it. Removal looks for an uninstaller in a fixed Program Files (x86) folder and runs it. Errors
 * in running the installer are swallowed, and uninstall errors are reported as task details
 * instead of being thrown.
 */
using System;
using System.IO;
using System.Windows;
using LordeTia.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;
using System.Diagnostics;

namespace LordeTia.Infraestrutura.Models.Sistemas
{
    public class MasterRemote : SistemaBase
    {
        #region Contrutor

        public MasterRemote(IEventosDeInstalacaoService eventosDeInstalacaoService, IArquivoService arquivoService, IRegistroWindowsService registroWindowsService) 
            : base(eventosDeInstalacaoService, arquivoService, registroWindowsService)
        {
        }
        #endregion Contrutor

        #region Override

        /// <summary>
        /// Descrição do sistema
        /// </summary>
        public override string Descricao => "Master Remote";

        /// <summary>
        /// Nome do executavel do sistema
        /// </summary>
        public override string NomeExecutavel => "MasterRemoteInstaller.exe";

        /// <summary>
        /// Icone do sistema
        /// </summary>
        public override string Icone => "pack://application:,,,/LordeTia.Infraestrutura;component/Imagens/icones/icone_master_remote.ico";

        /// <summary>
        /// Shown in the list of systems, but the start-with-Windows option is hidden.
        /// </summary>
        public override Visibility MostrarNaLista => Visibility.Visible;
        public override Visibility MostrarIniciarComWindows => Visibility.Collapsed;

        /// <summary>
        /// Instala os arquivos do sistema
        /// </summary>
        public override void Instalar()
        {
            // Progress stays indeterminate while the two steps run and is switched back at the
            // end.
            EventosDeInstalacaoService.OnValorIndeterminadoEvent(true);
            EventosDeInstalacaoService.OnDetalhesDaTarefaEvent($"Instalando {DescricaoTela}", this);
            // Extraction must come first, because InstalarMasterRemote looks for the installer in
            // the server folder and returns quietly if it is not there.
            CopiarArquivos();
            InstalarMasterRemote();
            EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
        }

        private void InstalarMasterRemote()
        {
            try
            {
                var file = new FileInfo(Path.Combine(ConstantesDeNomes.DiretorioServidor, NomeExecutavel));

                // Without the extracted installer there is nothing to run, so the method returns
                // without reporting anything.
                if (!File.Exists(file.FullName))
                {
                    return;
                }

                var os = Environment.OSVersion;

                // On Windows NT 5.x with minor version 1 or higher the verb is empty and the
                // installer runs without elevation; every other system uses runas to ask for
                // administrator rights.
                var p = new ProcessStartInfo
                {
                    UseShellExecute = true,
                    FileName = file.FullName,
                    WorkingDirectory = file.Directory.FullName,
                    Arguments = "/VERYSILENT",
                    Verb = os.Platform == PlatformID.Win32NT && os.Version.Major == 5 && os.Version.Minor >= 1 ? "" : "runas",
                    WindowStyle = ProcessWindowStyle.Hidden
                };

                // Waits for the silent installer to finish before deleting it; if Process.Start
                // returns null, no wait happens.
                Process.Start(p)?.WaitForExit();

                // Once the installer is deleted, a later call finds no file and skips this step
                // unless the archive has been unpacked again.
                file.Delete();

            }
            catch (Exception)
            {
                // Any failure here is swallowed, so Instalar and Atualizar carry on without an
                // error.
                GC.Collect();
            }
        }

        private void CopiarArquivos()
        {
            // Unpacks the archive into the server folder and reports progress through
            // ProgressoInstalacao.
            Descompactar("DATA0021.CAB", ConstantesDeNomes.DiretorioServidor, ProgressoInstalacao);
        }

        /// <summary>
        /// Instala os arquivos do sistema
        /// </summary>
        public override void Atualizar()
        {
            // Same sequence as Instalar; only the task text differs.
            EventosDeInstalacaoService.OnValorIndeterminadoEvent(true);
            EventosDeInstalacaoService.OnDetalhesDaTarefaEvent($"Atualizando {DescricaoTela}", this);
            CopiarArquivos();
            InstalarMasterRemote();
            EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
        }

        /// <summary>
        /// Desisntala os arquivos do sistema
        /// </summary>
        public override void Remover()
        {
            var pastaArquivosPrograma = @"C:\Program Files (x86)";

            try
            {
                FileInfo file = null;

                // If the MasterRemote folder is missing, GetFiles throws and the catch below
                // reports it.
                var arquivosMasterRemote = Directory.GetFiles(Path.Combine(pastaArquivosPrograma,"MasterRemote"));

                // Stops at the first file whose name starts with unins000.exe.
                foreach (var arquivo in arquivosMasterRemote)
                {
                    file = new FileInfo(arquivo);

                    if (file.Name.StartsWith("unins000.exe"))
                    {
                        break;
                    }
                }

                // An empty folder leaves file null, so there is nothing to run.
                if (file?.Directory == null)
                {
                    return;
                }

                var os = Environment.OSVersion;

                // Uses the same elevation choice as the install, but the uninstaller window is
                // shown normally.
                var p = new ProcessStartInfo
                {
                    UseShellExecute = true,
                    FileName = file.FullName,
                    WorkingDirectory = file.Directory.FullName,
                    Arguments = "/VERYSILENT",
                    Verb = os.Platform == PlatformID.Win32NT && os.Version.Major == 5 && os.Version.Minor >= 1 ? "" : "runas",
                    WindowStyle = ProcessWindowStyle.Normal
                };

                Process.Start(p)?.WaitForExit();

            }
            catch (Exception e)
            {
                // The exception text goes to the task-details event instead of reaching the
                // caller.
                EventosDeInstalacaoService.OnDetalhesDaTarefaEvent($"Falha ao desinstalar Master Remote:\r\n {e}", this);
                GC.Collect();
            }
        }

        #endregion
    }
}
