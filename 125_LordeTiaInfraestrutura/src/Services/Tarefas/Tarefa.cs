/*
 * Base for installer tasks: it wraps a BackgroundWorker whose DoWork runs the virtual
 * ExecutarTarefa, and relays progress and completion through IEventosDeInstalacaoService. Executar
 * resets the UI state through events, then starts the worker. TerminouTarefa reports failure or
 * success when it ends. Subclasses also get registry helpers for the installed-systems key and the
 * Control Panel entry, which take release data from InstaladorBase.Configuracao, plus helpers to
 * kill running processes and clear DevExpress DLLs.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Models.Sistemas;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Function;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Infraestrutura.Services.Tarefas
{
    public abstract class Tarefa : BindableBase
    {
        private readonly IEventosDeInstalacaoService _eventos;
        protected readonly IRegistroWindowsService RegistroWindowsService;
        /// <summary>
        /// One worker per task instance; its handlers are wired once in the constructor.
        /// </summary>
        protected readonly BackgroundWorker Trabalhador;

        protected Tarefa(
            IEventosDeInstalacaoService eventos,
            IRegistroWindowsService registroWindowsService
        )
        {
            Trabalhador = new BackgroundWorker();
            Trabalhador.DoWork += ExecutarTarefa;
            // The lambda reads _eventos when progress fires, after the constructor has assigned it
            // below, so the wiring order is harmless.
            Trabalhador.ProgressChanged += (sender, args) => _eventos.OnReportarProgressoEvent(args.ProgressPercentage);
            Trabalhador.RunWorkerCompleted += TerminouTarefa;

            // Required for the ReportProgress calls in ProcessoInstalacao.Descompactar; without it
            // they throw InvalidOperationException.
            Trabalhador.WorkerReportsProgress = true;
            Trabalhador.WorkerSupportsCancellation = true;

            _eventos = eventos;

            RegistroWindowsService = registroWindowsService;
        }

        /// <summary>
        /// Events are raised before the worker starts, so the UI shows an indeterminate, visible
        /// progress bar first. If RunWorkerAsync throws, for example while the worker is still
        /// busy, the message is shown and the bar is hidden again.
        /// </summary>
        public void Executar()
        {
            try
            {
                _eventos.OnConcluiuTarefaEvent(false);
                _eventos.OnValorIndeterminadoEvent(true);
                _eventos.OnDetalhesDaTarefaEvent("Iniciando processo...", null);
                _eventos.OnMostrarProgressbarEvent(Visibility.Visible);
                Trabalhador.RunWorkerAsync();
            }
            catch(Exception ex)
            {
                MessageBox.Show("Error 1.0:" + ex.Message);
                _eventos.OnMostrarProgressbarEvent(Visibility.Collapsed);
            }
        }

        public void VerificarSistemaEmUsoETerminar(string executavelPrincipal)
        {
            try
            {
                // GetProcessesByName expects the process name without the ".exe" extension.
                var sistemaEmUso = Process.GetProcessesByName(executavelPrincipal);
                if (sistemaEmUso.Any())
                    VerificarSistemaEmUsoETerminar(sistemaEmUso);
            }
            catch(Exception ex)
            {
                MessageBox.Show("Error 1.1:" + ex.Message);
            }
        }

        private void VerificarSistemaEmUsoETerminar(Process[] processos)
        {
            try
            {
                if (processos == null || !processos.Any())
                    return;

                // Each process is killed and waited on for up to 10 seconds before its handle is
                // released; an exception on one process ends the loop for the rest.
                foreach (var processo in processos)
                {
                    processo.Kill();
                    processo.WaitForExit(10000);
                    processo.Close();
                    processo.Dispose();
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show("Error 1.2:" + ex.Message);
            }
        }
    
        /// <summary>
        /// Runs on the worker thread; an exception thrown here does not crash the app but arrives
        /// in TerminouTarefa as e.Error.
        /// </summary>
        public virtual void ExecutarTarefa(object sender, DoWorkEventArgs doWorkEventArgs)
        {
        }

        /// <summary>
        /// On failure the bar stays visible and indeterminate while the error text is shown; on
        /// success it is hidden. Either way, completion is signalled last.
        /// </summary>
        public void TerminouTarefa(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                _eventos.OnValorIndeterminadoEvent(true);
                _eventos.OnDetalhesDaTarefaEvent("Falha ao executar tarefa: \r\n" + e.Error.Message, null);
            }
            else
            {
                _eventos.OnDetalhesDaTarefaEvent("Processo concluído!", null);
                _eventos.OnMostrarProgressbarEvent(Visibility.Collapsed);
            }

            _eventos.OnConcluiuTarefaEvent(true);
        }

        protected void AdicionarSistemaNoRegistro(SistemaBase sistema)
        {
            // The registry entry stores a hash of the files now in DiretorioSistema, so it must be
            // written after the files are in place.
            RegistroWindowsService.AdicionarSistemaNoRegistro(sistema.Descricao, sistema.DiretorioSistema, ControleDeHash.GerarHashDosArquivosInstalados(sistema.DiretorioSistema, true), InstaladorBase.Configuracao.Release, InstaladorBase.Configuracao.VersaoPaf);
        }

        protected void RemoverSistemaDoRegistro(string descricao)
        {
            RegistroWindowsService.RemoverSistemaDoRegistro(descricao);
        }

        protected string RetornarCaminhoSistemaInstalado(string descricao)
        {
            // Returns the directory from the registry record for the given description.
            return RegistroWindowsService.RetornarDadosSistemaSemValidacao(descricao).Diretorio;
        }

        protected void RegistroWindowsPainelControleService(SistemaBase sistema)
        {
            RegistroWindowsService.AdicionarNoPainelDeControle(sistema.Descricao, Path.Combine(sistema.DiretorioSistema, "Uninstall.exe " + sistema.NomeExecutavel), Path.Combine(sistema.DiretorioSistema, "Uninstall.ico"), InstaladorBase.Configuracao?.Release??"2.0.0.0", sistema.TamanhoInstalado);
        }
        protected void RemoverRegistroWindowsPainelControleService(string sistema)
        {
            RegistroWindowsService.RemoverDoPainelDeControle(sistema);
        }
        protected void ApagarDllsDevExpress(string diretorio)
        {
            // Uses a fresh ArquivoService, not the one injected into subclasses, and clears files
            // matching *DevExpress* from the folder.
            var arquivoService = new ArquivoService();
            arquivoService.LimparPasta(diretorio, "*DevExpress*");
        }
    }

}
