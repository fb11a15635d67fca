/*
 * Installs, updates and removes the NFS-e components. It unpacks an archive into the server folder
 * and runs two bundled setup programs silently, the national one first. Install and update both
 * register the system afterwards; update first prunes the Nfse and NfseNacional folders when they
 * hold more than 5000 files. Removal runs each component's unins000.exe from a fixed Program Files
 * folder and then clears both folders through IArquivoService. Setup and uninstall failures are
 * caught inside each helper, so one failing component does not stop the next.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using LordeTia.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;
using System.Diagnostics;

namespace LordeTia.Infraestrutura.Models.Sistemas
{
    public class Nfse : SistemaBase
    {
        #region Campos

        /// <summary>
        /// Kept here so Remover can clear the component folders.
        /// </summary>
        private readonly IArquivoService _arquivoService;
        /// <summary>
        /// Component folders under the server directory; they are pruned on update when large and
        /// always cleared on removal.
        /// </summary>
        private static readonly string _pastaNfse = Path.Combine(ConstantesDeNomes.DiretorioServidor, "Nfse");
        private static readonly string _pastaNfseNacional = Path.Combine(ConstantesDeNomes.DiretorioServidor, "NfseNacional");

        #endregion Campos

        #region Construtor

        public Nfse(IEventosDeInstalacaoService eventosDeInstalacaoService, IArquivoService arquivoService, IRegistroWindowsService registroWindowsService) 
            : base(eventosDeInstalacaoService, arquivoService, registroWindowsService)
        {
            _arquivoService = arquivoService;
        }
        #endregion Construtor

        #region Override

        /// <summary>
        /// Descrição do sistema
        /// </summary>
        public override string Descricao => "NFS-e G6";

        /// <summary>
        /// Nome do executavel do sistema
        /// </summary>
        public override string NomeExecutavel => "setup.exe";

        /// <summary>
        /// Diretorio onde está instalado
        /// </summary>
        public override string DiretorioSistema => ConstantesDeNomes.DiretorioServidor;

        /// <summary>
        /// Icone do sistema
        /// </summary>
        public override string Icone => "pack://application:,,,/LordeTia.Infraestrutura;component/Imagens/icones/icone_nfse.ico";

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
            EventosDeInstalacaoService.OnValorIndeterminadoEvent(true);
            EventosDeInstalacaoService.OnDetalhesDaTarefaEvent($"Instalando {DescricaoTela}", this);
            // Extraction comes first, because both setup helpers look for their programs in the
            // server folder and return quietly if they are missing.
            CopiarArquivos();
            InstalarNfseNacional();
            InstalarNfse();
            // Registration runs even when a setup program failed, because those errors are caught
            // inside the helpers.
            AdicionarSistemaNoRegistro(this);
            EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
        }

        private void InstalarNfse()
        {
            try
            {
                var file = new FileInfo(Path.Combine(ConstantesDeNomes.DiretorioServidor, "setup.exe"));

                if (!File.Exists(file.FullName))
                {
                    return;
                }

                var os = Environment.OSVersion;

                // On Windows NT 5.x with minor version 1 or higher no verb is used; elsewhere
                // runas asks for administrator rights.
                var p = new ProcessStartInfo
                {
                    UseShellExecute = true,
                    FileName = file.FullName,
                    WorkingDirectory = file.Directory.FullName,
                    Arguments = "/VERYSILENT",
                    Verb = os.Platform == PlatformID.Win32NT && os.Version.Major == 5 && os.Version.Minor >= 1 ? "" : "runas",
                    WindowStyle = ProcessWindowStyle.Hidden
                };

                Process.Start(p)?.WaitForExit();

                // The setup program is deleted after it runs, so a later call skips it unless the
                // archive is unpacked again.
                file.Delete();

            }
            catch (Exception)
            {
                GC.Collect();
            }
        }

        private void InstalarNfseNacional()
        {
            try
            {
                var file = new FileInfo(Path.Combine(ConstantesDeNomes.DiretorioServidor, "setupnacional.exe"));

                if (!File.Exists(file.FullName))
                {
                    return;
                }

                var os = Environment.OSVersion;

                // Same silent, elevated and hidden launch as InstalarNfse, but for the national
                // setup program.
                var p = new ProcessStartInfo
                {
                    UseShellExecute = true,
                    FileName = file.FullName,
                    WorkingDirectory = file.Directory.FullName,
                    Arguments = "/VERYSILENT",
                    Verb = os.Platform == PlatformID.Win32NT && os.Version.Major == 5 && os.Version.Minor >= 1 ? "" : "runas",
                    WindowStyle = ProcessWindowStyle.Hidden
                };

                Process.Start(p)?.WaitForExit();

                file.Delete();

            }
            catch (Exception)
            {
                GC.Collect();
            }
        }

        private void CopiarArquivos()
        {
            Descompactar("DATA0019.CAB", ConstantesDeNomes.DiretorioServidor, ProgressoInstalacao);
        }

        /// <summary>
        /// Instala os arquivos do sistema
        /// </summary>
        public override void Atualizar()
        {
            EventosDeInstalacaoService.OnValorIndeterminadoEvent(true);
            EventosDeInstalacaoService.OnDetalhesDaTarefaEvent($"Atualizando {DescricaoTela}", this);

            // Folders are pruned before the archive is unpacked again, so the new files are not
            // removed.
            LimparDiretorioNfse(_pastaNfse);
            LimparDiretorioNfse(_pastaNfseNacional);
            
            CopiarArquivos();
            InstalarNfseNacional();
            InstalarNfse();
            AdicionarSistemaNoRegistro(this);

            EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
        }

        public void LimparDiretorioNfse(string diretorio)
        {
            if(!Directory.Exists(diretorio))
            {
                return;
            }

            var directoryInfo = new DirectoryInfo(diretorio);

            // Counts only files inside subfolders, at any depth; files sitting directly in the
            // folder are not counted.
            var arquivos = directoryInfo.GetDirectories().SelectMany(d => d.GetFiles("*", SearchOption.AllDirectories)).ToList();

            // At or below 5000 files the folder is left alone: 5000 returns here, 5001 leads to
            // deletion.
            if(arquivos.Count <= 5000)
            {
                return;
            }

            // Files are deleted one by one, then the folder itself is deleted together with
            // whatever is left, such as empty subfolders and top-level files.
            foreach (var file in arquivos)
            {
                file.Delete();
            }
            
            directoryInfo.Delete(true);            
        }

        /// <summary>
        /// Desisntala os arquivos do sistema
        /// </summary>
        public override void Remover()
        {
            // Each uninstaller runs before its folder is cleared.
            Desinstalar("NFSe");
            Desinstalar("NFSe Nacional");
            _arquivoService.LimparDiretorio(_pastaNfse);
            _arquivoService.LimparDiretorio(_pastaNfseNacional);
        }

        private void Desinstalar(string pasta)
        {
            try
            {
                var file = new FileInfo(Path.Combine(@"C:\Program Files\TecnoSpeed", pasta, "unins000.exe"));

                if (!file.Exists)
                {
                    return;
                }

                var os = Environment.OSVersion;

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
                // Failures are reported as task details instead of being thrown, so the second
                // uninstall and the folder cleanup still run.
                EventosDeInstalacaoService.OnDetalhesDaTarefaEvent($"Falha ao desinstalar NFS-e:\r\n {e}", this);
                GC.Collect();
            }
        }

        #endregion
    }
}
