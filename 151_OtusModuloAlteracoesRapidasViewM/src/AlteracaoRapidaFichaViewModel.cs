/*
 * Drives the quick-change record screen. ExecutarCommand is enabled only while a form exists, is
 * valid and no run is in progress. Executar asks for confirmation, converts the form to an
 * AlteracaoRapidaDto and sends it through the service channel. Consultar then polls the returned
 * Id on a dedicated thread until the server reports completion. Both stages share the _executando
 * flag: Executar sets it before the request, and Consultar's finally block clears it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels
{
    public class AlteracaoRapidaFichaViewModel : FichaBase<AlteracaoRapidaDto, AlteracaoRapidaViewModel>
    {
        #region Fields

        private readonly IWService _service;
        /// <summary>
        /// True from confirmation until the polling thread finishes; PodeExecutar reads it to block
        /// a second run.
        /// </summary>
        private bool _executando;
        private AlteracaoRapidaViewModel _alteracaoRapidaViewModel;

        #endregion

        #region Properties

        public ICommand ExecutarCommand { get; set; }

        #endregion

        #region Constructors

        public AlteracaoRapidaFichaViewModel(IWService service) : base("Alteração rápida")
        {
            _service = service;

            // PodeExecutar is the can-execute check, so the command follows form validity and the
            // running flag.
            ExecutarCommand = new DelegateCommand(Executar, PodeExecutar);
        }

        #endregion

        #region Methods

        private bool PodeExecutar()
        {
            return Formulario != null && Formulario.Valido && !_executando;
        }

        private async void Executar()
        {
            var mensagem = "As alterações não poderão ser desfeitas, é recomendado efetuar backup da base de dados antes de continuar. Deseja continuar?";

            var sn = DialogoFactory.MostrarDialogoSimNao(mensagem);

            // Any answer other than Yes returns before the flag or loader are touched, so nothing
            // has to be undone.
            if (sn != MessageBoxResult.Yes)
            {
                return;
            }

            _executando = true;

            LoaderProcessoService.MostrarLoader("Processando...");

            var dto = Formulario.ToDto<AlteracaoRapidaDto>();
            // The continuation hides the loader through ThreadPrincipal.Executar. On a fault it
            // shows the exception and stops; otherwise the start call's result goes to Consultar
            // for polling.
            await _service.Canal<IAlteracaoRapidaModuleService, Task<AlteracaoRapidaResultadoDto>>(service => service.Executar(dto)).ContinueWith(
                task =>
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);

                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    // Result is read only after the fault check, since reading it on a faulted
                    // task would throw.
                    Consultar(task.Result);
                }
            );
        }

        private void Consultar(AlteracaoRapidaResultadoDto dto)
        {
            // Polling runs on a new thread because each status query below returns its result
            // synchronously.
            new Thread(() =>
                {
                    try
                    {
                        // The loader hidden by Executar's continuation is shown again for the
                        // polling phase.
                        ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader("Processando..."));

                        AlteracaoRapidaResultadoDto resultado;

                        // Repeats the status query for the same Id until Concluido is true; an
                        // exception from the channel leaves the loop for the catch block.
                        do
                        {
                            resultado = _service.Canal<IAlteracaoRapidaModuleService, AlteracaoRapidaResultadoDto>(service => service.Consultar(dto.Id));
                        } while (!resultado.Concluido);

                        // A null or empty Erro means success: 12 affected rows gives "Alteração
                        // efetuada!\nRegistros afetados: 12". Otherwise the error text follows a
                        // warning header.
                        var mensagem = string.IsNullOrEmpty(resultado.Erro)
                            ? $"Alteração efetuada!\nRegistros afetados: {resultado.RegistrosAfetados}"
                        : $"Atenção!\n" +
                          $"O processo de alteração foi iniciado porém um erro ocorreu durante a execução:\n\n" +
                          $"Erro: {resultado.Erro}";

                        DialogoFactory.MostrarDialogoConfirma(mensagem);

                        // Only the selected-items origin publishes FinalizouAlteracoesEvent, which
                        // AlteracaoRapidaViewModel handles by moving Origens back to its first
                        // entry.
                        if (dto.Origem.Equals("Produtos e Serviços selecionados"))
                        {
                            DadosSistema.GetEventPublisher().Publish(new Events.FinalizouAlteracoesEvent());
                        }
                    }
                    catch (Exception ex)
                    {
                        ThreadPrincipal.Executar(() =>
                        {
                            HelperException.ShowLastException(ex);
                        });
                    }
                    finally
                    {
                        // Runs on success and failure alike, so the command can run again and the
                        // loader is hidden.
                        _executando = false;

                        ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                    }
                }).Start();
        }

        #endregion
    }
}
