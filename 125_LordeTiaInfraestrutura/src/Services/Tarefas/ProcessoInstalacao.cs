/*
 * Base for per-system tasks that install, update and uninstall one system. Installing unpacks the
 * system's archive and shared files, copies its configuration XML into the Windows folder, and
 * creates shortcuts and an optional startup entry. It then adds firewall rules and records the
 * system in the registry and Control Panel. Updating finds the installed folder through the
 * registry and clears the DevExpress DLLs before unpacking again. Uninstalling uses the
 * configuration file copied into the Windows folder as both the marker and the file list, and does
 * nothing if that file is absent.
 */
using System;
using System.IO;
using System.Linq;
using LordeTia.Infraestrutura.Helpers;
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Models.Sistemas;
using LordeTia.Infraestrutura.Models.Xmls;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;
using MelriRa.Infrastructure.Crosscutting.Windows;
using IWshRuntimeLibrary;

namespace LordeTia.Infraestrutura.Services.Tarefas
{
    public class ProcessoInstalacao : Tarefa
    {
        /// <summary>
        /// Kept as a field as well as being passed to the base, whose own copy is private.
        /// </summary>
        public readonly IEventosDeInstalacaoService EventosDeInstalacaoService;
        protected readonly IArquivoService ArquivoService;


        #region [Construtor]

        /// <summary>
        /// Protected, so only subclasses build it; the task scheduler helper is created once here
        /// per instance.
        /// </summary>
        protected ProcessoInstalacao(
            IEventosDeInstalacaoService eventosDeInstalacaoService,
            IArquivoService arquivoService,
            IRegistroWindowsService registroWindowsService)
            : base(eventosDeInstalacaoService, registroWindowsService)
        {
            EventosDeInstalacaoService = eventosDeInstalacaoService;
            ArquivoService = arquivoService;
            _agendadorDeTarefas = AgendadorDeTarefas.Criar();
        }

        #endregion

        #region [Métodos Públicos]

        /// <summary>
        /// Order matters: files are unpacked before the registry entry, because
        /// AdicionarSistemaNoRegistro hashes the installed files, and the Control Panel entry
        /// points at Uninstall.exe in the same folder.
        /// </summary>
        protected virtual void InstalarSistema(SistemaBase sistema, int progresso)
        {
            EventosDeInstalacaoService.OnDetalhesDaTarefaEvent($"Instalando {sistema.DescricaoTela}", sistema);

            Descompactar(sistema.NomeArquivoInstalacao, sistema.DiretorioSistema, progresso);

            // Each Descompactar call gets the same starting progresso, because the int is passed
            // by value, so the reported percentage restarts for the second archive.
            Descompactar("DATA0017.CAB", sistema.DiretorioSistema, progresso);
            //copia o UNINSTALL.cab para pasta de instalaçao
            ArquivoService.CopiarArquivo("UNINS000.CAB", sistema.DiretorioSistema);

            var arquivo = new FileInfo(Path.Combine("Config", sistema.NomeArquivoConfiguracao));
            // The copy in the Windows folder, overwritten if present, is what Desinstalar later
            // reads to learn which files to delete.
            arquivo.CopyTo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows),arquivo.Name), true);

            CriarAtalhos(sistema);

            InicializarComWindows(sistema);

            // The firewall rules are created on every install: the first is specific to the
            // system, the others take no arguments.
            Firewall.CriarRegraNoFirewall(sistema);
            Firewall.CriarRegraPortasTcpNoFirewall();
            Firewall.CriarRegraPortasUdpNoFirewall();
            Firewall.CriarRegraSincronizadorNoFirewall();
            Firewall.CriarRegraPortasTcpScanntechNoFirewall();
            Firewall.CriarRegraPortasUdpScanntechNoFirewall();

            AdicionarSistemaNoRegistro(sistema);

               RegistroWindowsPainelControleService(sistema);
        }

        /// <summary>
        /// Unlike install, the target folder comes from the registry, so the system must already be
        /// registered there.
        /// </summary>
        protected void AtualizarSistema(SistemaBase sistema, int progresso)
        {
            //pega a pasta de sistema instalado
            var diretorioSistemaInstalado = RetornarCaminhoSistemaInstalado(sistema.Descricao);

            EventosDeInstalacaoService.OnDetalhesDaTarefaEvent($"Atualizando {sistema.DescricaoTela}", sistema);

            // Old DevExpress DLLs are removed first so files from a previous version do not stay
            // beside the new ones.
            ApagarDllsDevExpress(diretorioSistemaInstalado);
            //Descompacta e copia arquivos na pasta de atualizaçao, descompacta na mesma pasta que o sistema instalado
            Descompactar(sistema.NomeArquivoInstalacao, diretorioSistemaInstalado, progresso);

            Descompactar("DATA0017.CAB", sistema.DiretorioSistema, progresso);

            var arquivo = new FileInfo(Path.Combine("Config", sistema.NomeArquivoConfiguracao));
            arquivo.CopyTo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), arquivo.Name), true);

            AdicionarSistemaNoRegistro(sistema);

            // Only the desktop shortcut is refreshed; the Start Menu shortcut is left as it is.
            AtualizarAtalhoG6(sistema, Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
        }

        public void Desinstalar(SistemaBase sistema)
        {
            var diretorioSistemaInstalado = RetornarCaminhoSistemaInstalado(sistema.Descricao);

            // Only the file name is used below; the path is rebuilt against the Windows folder.
            var caminho = new FileInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), sistema.NomeArquivoConfiguracao));

            // Without the copied configuration file there is no file list, so the method returns
            // before touching the firewall, registry or startup entry.
            if(!System.IO.File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows),caminho.Name)))
                return;

            // ReadXml returns null on a parse error; ApagarArquivo then fails inside its own catch
            // and deletes nothing, while the steps below still run.
            var arquivos = (ArquivosInstalacao) FileIoWrapper.ReadXml(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), caminho.Name), typeof(ArquivosInstalacao));

            ApagarArquivo(arquivos, diretorioSistemaInstalado);

            Firewall.ApagarRegraDoFirewall(sistema);

            RemoverRegistroWindowsPainelControleService(sistema.Descricao);

            RemoverSistemaDoRegistro(sistema.Descricao);

            RemoveInicializarComWindows(sistema);
        }

        #endregion

        #region [Métodos Privados]

        private void CriarAtalhos(SistemaBase sistema)
        {
            // The Start Menu shortcut is always created, in a vendor folder under the common
            // Programas menu; the desktop one depends on CriarAtalho.
            CriarAtalho(sistema, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), "Programas", "ZenriZo Tecnologia"));

            if (!sistema.CriarAtalho)
                return;

            CriarAtalho(sistema, Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
        }

        private void CriarAtalho(SistemaBase sistema, String diretorio)
        {
            if (!Directory.Exists(diretorio))
                Directory.CreateDirectory(diretorio);

            WshShell shell = new WshShell();
            // The shortcut file is named after DescricaoTela and targets the executable inside
            // DiretorioSistema, which is also its working folder.
            IWshShortcut atalho = (IWshShortcut)shell.CreateShortcut(Path.Combine(diretorio, $"{sistema.DescricaoTela}.lnk"));

            atalho.Description = sistema.DescricaoTela; // The description of the shortcut
            atalho.TargetPath = Path.Combine(sistema.DiretorioSistema, sistema.NomeExecutavel);
            atalho.WorkingDirectory = sistema.DiretorioSistema;
            atalho.Save();
        }

        /// <summary>
        /// Refreshes the desktop shortcut: first by the exact name Descricao.lnk in diretorio, else
        /// by the first desktop file whose name starts with NomeExecutavel. If neither exists, no
        /// shortcut is created. Any error is swallowed, so an update never fails here.
        /// </summary>
        private void AtualizarAtalhoG6(SistemaBase sistema, string diretorio)
        {
            try
            {
                var atalhoEncontrado = Path.Combine(diretorio, $"{sistema.Descricao}.lnk");

                if (System.IO.File.Exists(atalhoEncontrado))
                {
                    System.IO.File.Delete(atalhoEncontrado);
                    CriarAtalho(sistema, Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
                    return;
                }

                // This fallback always searches the desktop, whatever diretorio was passed.
                atalhoEncontrado = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Desktop)).FirstOrDefault(file => Path.GetFileName(file).StartsWith(sistema.NomeExecutavel));
                if (string.IsNullOrEmpty(atalhoEncontrado))
                    return;

                System.IO.File.Delete(atalhoEncontrado);

                CriarAtalho(sistema, Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            }
            catch (Exception)
            {
                //Declarado catch apenas para pular instalação do atalho
            }
           

        }

        /// <summary>
        /// Created once in the constructor by AgendadorDeTarefas.Criar and shared by the add and
        /// remove methods.
        /// </summary>
        private readonly IAgendadorDeTarefas _agendadorDeTarefas;

        private void InicializarComWindows(SistemaBase sistema)
        {
            if (!sistema.IniciarComWindows)
                return;

            _agendadorDeTarefas.Adicionar(sistema.Descricao, sistema.NomeExecutavel, sistema.DiretorioSistema);
        }

        private void RemoveInicializarComWindows(SistemaBase sistema)
        {
            // Removal is unconditional, even for systems that never set IniciarComWindows.
            _agendadorDeTarefas.Remover(sistema.Descricao);
        }

        protected void Descompactar(string arquivoOrigem, string diretorioDeInstalacao, int progresso)
        {
            // The lambda increments its own copy of progresso by 5 per callback: starting from 10,
            // it reports 15, 20, 25 and so on. ReportProgress works only because Tarefa sets
            // WorkerReportsProgress.
            ZipHelper.DecompressToDirectory(arquivoOrigem, diretorioDeInstalacao, a => Trabalhador.ReportProgress(progresso += 5));
        }


        /// <summary>
        /// Walks the tree recursively: in each folder, it deletes files whose listed names, with
        /// backslashes stripped, exist there, clearing read-only first. It then recurses into
        /// subfolders and tries to delete each one. The root folder itself is kept.
        /// </summary>
        protected void ApagarArquivo(ArquivosInstalacao xml, string diretorio)
        {
            try
            {
                foreach (var arquivo in xml.Arquivos)
                {
                    // Stripping backslashes turns an entry such as "\app.exe" into "app.exe", so
                    // only bare names are matched in each folder.
                    var caminho = Path.Combine(diretorio, arquivo.Replace("\\", ""));
                    if (!System.IO.File.Exists(caminho)) continue;

                    ArquivoService.RemoverAtributoSomenteLeitura(caminho);
                    ArquivoService.RemoverArquivo(caminho);
                }

                var diretorios = Directory.GetDirectories(diretorio);
                foreach (var diretoryPath in diretorios)
                {
                    ApagarArquivo(xml, diretoryPath);
                    try
                    {
                        // Directory.Delete without recursion fails on a non-empty folder; the
                        // failure is ignored, so folders with files not in the list remain.
                        Directory.Delete(diretoryPath);
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        #endregion
    }
}
