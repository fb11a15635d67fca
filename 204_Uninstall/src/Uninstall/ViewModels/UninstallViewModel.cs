/*
 * Drives a self-uninstaller: the first command-line argument names an executable, which selects
 * the system object to remove. The installer task is a Desinstalar that the user can start only
 * once. The constructor builds the shared services and hands them to both the task and the chosen
 * system through the static InstaladorBase. It then subscribes to the event service, so that
 * progress, visibility and detail messages flow into bindable properties. When the argument is
 * missing or unknown, when setup throws, or when the user closes, the program deletes its own
 * folder through a delayed shell command and exits.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DevExpress.Mvvm;
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Models.Sistemas;
using LordeTia.Infraestrutura.Services;
using LordeTia.Infraestrutura.Services.Tarefas;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace Uninstall.ViewModels
{
    public class UninstallViewModel : BindableBase
    {
        private readonly IRegistroWindowsService _registroWindowsService;
        private readonly IEventosDeInstalacaoService _eventosDeInstalacaoService;
        private readonly string _sistema;
        private readonly IArquivoService _arquivoService;
        /// <summary>
        /// Set by Executar and checked by PodeExecutar, so the uninstall command is disabled after
        /// its first run.
        /// </summary>
        private bool _executou = false;

        public UninstallViewModel()
        {
            // Read first because IdentificarSistema switches on it; it is empty when no argument
            // was passed.
            _sistema = SistemaParametro();
            _registroWindowsService = new RegistroWindowsService();
            _eventosDeInstalacaoService = new EventosDeInstalacaoService();
            _arquivoService = new ArquivoService();

            MostrarProgressBar = Visibility.Hidden;

            // The third argument lets the command manager re-query PodeExecutar, so the command
            // turns unavailable once _executou flips.
            ExecutarCommand = new DelegateCommand(Executar, PodeExecutar, true);
            FecharSistemaCommand = new DelegateCommand(Fechar, true);

            // Must be assigned before IdentificarSistema, which calls
            // VerificarSistemaEmUsoETerminar on this task.
            InstaladorBase.Tarefa = new Desinstalar(_eventosDeInstalacaoService, _registroWindowsService);

            // Identification runs before subscribing, so any events raised during it reach no
            // handler here.
            IdentificarSistema();
            AssinarEventos();
        }

        public DelegateCommand ExecutarCommand { get; set; }
        public DelegateCommand FecharSistemaCommand { get; set; }
        public bool EProgressBarValorIndetermidado
        {
            get { return GetProperty(() => EProgressBarValorIndetermidado); }
            set { SetProperty(() => EProgressBarValorIndetermidado, value); }
        }
        public Visibility MostrarProgressBar
        {
            get { return GetProperty(() => MostrarProgressBar); }
            set { SetProperty(() => MostrarProgressBar, value); }
        }
        public decimal ValorProgressBar
        {
            get { return GetProperty(() => ValorProgressBar); }
            set { SetProperty(() => ValorProgressBar, value); }
        }
        public string Detalhes
        {
            get { return GetProperty(() => Detalhes); }
            set { SetProperty(() => Detalhes, value); }
        }

        //Inicializado no identificar sistema
        public string Descricao { get { return GetProperty(() => Descricao); } set { SetProperty(() => Descricao, value); } }
        public string Icone { get { return GetProperty(() => Icone); } set { SetProperty(() => Icone, value); } }

        private void AssinarEventos()
        {
            // Each handler copies the event payload into a bound property; the sistema argument of
            // the details event is ignored.
            _eventosDeInstalacaoService.MostrarProgressbarEvent +=
                (sender, visibility) => MostrarProgressBar = visibility;
            _eventosDeInstalacaoService.ReportarProgressoEvent +=
                (sender, progresso) => ValorProgressBar = progresso;
            _eventosDeInstalacaoService.ValorIndeterminadoEvent +=
                (sender, b) => EProgressBarValorIndetermidado = b;
            _eventosDeInstalacaoService.DetalhesDaTarefaEvent +=
                (sender, detalhes, sistema) => Detalhes = detalhes;
        }

        private void IdentificarSistema()
        {
            try
            {
                // Replaces the static list each time, so it holds only the one system identified
                // below.
                InstaladorBase.Sistemas = new List<SistemaBase>();

                SistemaBase sistema = null;
                // Example: passing ServidorG6.exe as the argument selects Servidor, while an empty
                // or unlisted name falls to default.
                switch (_sistema)
                {
                    case "SistemaG6.exe":
                        sistema = new Sistema(_eventosDeInstalacaoService, _arquivoService, _registroWindowsService);
                        break;
                    case "ServidorG6.exe":
                        sistema = new Servidor(_eventosDeInstalacaoService, _arquivoService, _registroWindowsService);
                        break;
                    case "MicroTerminalG6.exe":
                        sistema = new MicroTerminal(_eventosDeInstalacaoService, _arquivoService, _registroWindowsService);
                        break;
                    case "PostoG6.exe":
                        sistema = new ServidorPosto(_eventosDeInstalacaoService, _arquivoService, _registroWindowsService);
                        break;
                    case "SatG6.exe":
                        sistema = new ServidorSat(_eventosDeInstalacaoService, _arquivoService, _registroWindowsService);
                        break;
                    case "ConsultaPrecoG6.exe":
                        sistema = new TerminalDeConsulta(_eventosDeInstalacaoService, _arquivoService, _registroWindowsService);
                        break;
                    case "SincronizadorG6.exe":
                        sistema = new Sincronizador(_eventosDeInstalacaoService, _arquivoService, _registroWindowsService);
                        break;
                    case "CardapioServiceG6.exe":
                        sistema = new ServidorCardapio(_eventosDeInstalacaoService, _arquivoService, _registroWindowsService);
                        break;
                    default:
                        // Destroy ends the process through Environment.Exit, so the null sistema
                        // below is never reached on this path.
                        Destroy();//nao ha parametros
                        break;
                }

                InstaladorBase.Sistemas.Add(sistema);
                // Hands the selected system's executable name to the shared task before the window
                // shows its description.
                InstaladorBase.Tarefa.VerificarSistemaEmUsoETerminar(sistema.NomeExecutavel);

                // Descricao and Icone are set only on success, since every failure above exits
                // first.
                Descricao = sistema.Descricao;
                Icone = sistema.Icone;
            }
            catch (Exception)
            {
                // Any exception during lookup or setup removes the install folder and exits.
                Destroy();
            }
        }

        private void Destroy()
        {
            // The deletion runs in a separate hidden shell because this process's files in
            // BaseDirectory stay in use until it exits; the ping with its 3000 ms timeout serves
            // only as a delay before rmdir.
            var ps = new System.Diagnostics.ProcessStartInfo("cmd.exe")
            {
                //Argumentos :
                //ping 1.1.1.1 -n 1 -w 3000 > Nul // Aguardo o time out para nao ficar preso nas pastas, pode ser substituido por timeout 5 também, porém faz o mesmo trabalho
                //E Remover todos arquivos da pasta atual
                //Como está utilizando arquivo dele mesmo ele nao conseguiria apagar nada pois estaria em uso.
                Arguments = $"/C ping 1.1.1.1 -n 1 -w 3000 > Nul & rmdir /S /Q \"{AppDomain.CurrentDomain.BaseDirectory}\"",
                WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden
            };

            // Disposes only the Process handle; the shell keeps running after this process is
            // gone.
            System.Diagnostics.Process.Start(ps)?.Dispose();
            // Exiting at once releases the folder's files before the shell's delay ends and rmdir
            // starts.
            Environment.Exit(0);
        }

        private static string SistemaParametro()
        {
            var args = Environment.GetCommandLineArgs();
            // GetCommandLineArgs puts the program path at index 0, so index 1 is the first real
            // argument.
            return args.Length > 1 ? args[1] : "";
        }

        private void Fechar()
        {
            // Closing also deletes the install folder and exits, whether or not the uninstall ran.
            Destroy();
        }

        private bool PodeExecutar()
        {
            return _executou == false;
        }

        private void Executar()
        {
            // Set before the task starts, so PodeExecutar reports false from then on.
            _executou = true;
            InstaladorBase.Tarefa.Executar();
        }
    }
}
