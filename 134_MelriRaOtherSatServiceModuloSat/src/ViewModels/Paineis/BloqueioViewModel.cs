/*
 * View model for locking and unlocking the SAT device. It shows the device's operational status in
 * Status, refreshing it at construction and on every published ConfiguracaoSat. Its two commands
 * send lock and unlock requests through ISatService and write the success message into Status.
 * Command errors appear in a dialog. Status-query errors appear only as fixed text in Status.
 */
using System;
using System.Windows;
using System.Windows.Input;

using DevExpress.Mvvm;

using MelriRa.Other.SatService.Infraestrutura;
using MelriRa.Other.SatService.Infraestrutura.Events;

namespace MelriRa.Other.SatService.Modulo.Sat.ViewModels.Paineis
{
    using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes;
    using MelriRa.Infrastructure.Crosscutting.Event;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class BloqueioViewModel : ViewModelValidationBase, IViewModelBase
    {
        private readonly ISatService _satService;
        /// <summary>
        /// This field is not readonly because every published ConfiguracaoSat replaces it, and its
        /// SatConfigurado flag decides whether the status query runs.
        /// </summary>
        private ConfiguracaoSat _configuracao;

        public BloqueioViewModel(ISatService satService, ConfiguracaoSat configuracao, IEventPublisher eventPublisher)
        {
            this._satService = satService;
            this._configuracao = configuracao;

            // The configuration is stored before the query, so the refresh uses the new
            // SatConfigurado value.
            eventPublisher.GetEvent<ConfiguracaoSat>((config) =>
            {
                this._configuracao = config;
                this.ConsultarStatusOperacional();
            });

            // Neither command has a CanExecute check; the not-configured case is handled inside
            // each method instead.
            this.BloquearCommand = new DelegateCommand(this.Bloquear);
            this.DesbloquearCommand = new DelegateCommand(this.Desbloquear);

            this.ConsultarStatusOperacional();
        }

        private void ConsultarStatusOperacional()
        {
            try
            {
                // When SAT is not configured, no query runs and Status keeps its previous value.
                if (this._configuracao.SatConfigurado)
                {
                    // Only the success message of the status response is kept for display.
                    var stat = this._satService.Sat.ConsultarStatusOperacional(new SatStatusOperacional()).MensagemDeOperacaoConcluidaComSucesso;

                    this.Status = stat;
                }

            }
            catch (Exception)
            {
                // Unlike the commands, this path shows no dialog. Any exception, including one
                // raised from the constructor or the event handler, becomes this fixed message.
                this.Status = "Não foi possível obter o status do equipamento";
                return;
            }
        }

        private void Bloquear()
        {
            try
            {
                // This is the same not-configured check as in Ativar, and it surfaces through the
                // dialog in the catch.
                if (this._satService?.Sat == null)
                {
                    throw new Exception(new SatNaoConfigurado().Mensagem);
                }

                var retorno = this._satService.Sat.BloquearSat(new SatBloquearSat());
                // The success message overwrites Status, so the panel shows the result of the last
                // operation.
                this.Status = retorno.MensagemDeOperacaoConcluidaComSucesso;
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message, false, HorizontalAlignment.Center);
                return;
            }
        }

        private void Desbloquear()
        {
            try
            {
                if (this._satService?.Sat == null)
                {
                    throw new Exception(new SatNaoConfigurado().Mensagem);
                }

                var retorno = this._satService.Sat.DesbloquearSat(new SatDesbloquearSat());
                this.Status = retorno.MensagemDeOperacaoConcluidaComSucesso;
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message, false, HorizontalAlignment.Center);
                return;
            }
        }

        public void ProjectedAsViewModel()
        {
            
        }

        public void ProjectedAsListaViewModel()
        {
            
        }


        public string Status
        {
            // Status is stored through the base GetProperty/SetProperty pair, which lets bindings
            // see the updates from the commands and the status queries.
            get { return this.GetProperty(() => this.Status); }
            set { this.SetProperty(()=> this.Status, value); }
        }

        public ICommand BloquearCommand { get; set; }
        public ICommand DesbloquearCommand { get; set; }
    }
}
