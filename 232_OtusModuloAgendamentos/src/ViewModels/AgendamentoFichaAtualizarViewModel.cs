/*
 * Edits an existing appointment. On navigation it makes sure an AgendamentoViewModel parameter
 * exists before the base class handles the parameters. On save it checks the reference user's
 * appointments in the same period and asks for confirmation when another appointment overlaps.
 * When the appointment belongs to a series, it can also push the changes to later appointments in
 * that series before the base save runs. A recurrence command opens the recurrence screen and
 * passes it a callback that closes this view.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Agendamentos.Views;
using Prism.Regions;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.Agendamentos.ViewModels
{
    public class AgendamentoFichaAtualizarViewModel : FichaBaseAtualizar<AgendamentoDto, AgendamentoViewModel, MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo.IAgendamentoModuleService>
    {
        public AgendamentoFichaAtualizarViewModel(MelriRa.Infrastructure.Crosscutting.Interfaces.IWService service) : base(service)
        {
            // The command can run only while PodeAbrirRecorrencia returns true, which means the
            // form exists and is valid.
            RecorrenciaCommand = new DelegateCommand(AbrirRecorrencia, PodeAbrirRecorrencia);
        }

        protected override Task Gravar()
        {
            var dtoAtualizado = Formulario.ToDto<AgendamentoDto>();

            // ---- Validar disponibilidade do Usuário Referencia
            var possuiUsuarioNoPeriodo =
            Otus.Infraestrutura.Models.DadosSistema.GetService().Canal(
                service => service.PossuiAgendamentoDoUsuarioNoPeriodo(dtoAtualizado.UsuarioReferencia,
                                                                      dtoAtualizado.DataHoraInicial,
                                                                      dtoAtualizado.DataHoraFinal));

            // All is true for an empty result and for a result holding only this appointment, so
            // no prompt appears in either case. For example, results with ids A (this one) and B
            // make All false, and only B is listed.
            if (!possuiUsuarioNoPeriodo.All(x => x.Id.Equals(dtoAtualizado.Id)))
            {
                string mensagemHorario = string.Format("Horário sobrepõe outro agendamento:\n{0}Continuar?",
                                                        possuiUsuarioNoPeriodo
                                                        .Where(x => !x.Id.Equals(dtoAtualizado.Id))
                                                        .Select(
                                                          x => string.Format("{0} {1} até {2}\n",
                                                                              x.Assunto,
                                                                              HelperTime.FormatarHora(x.DataHoraInicial,
                                                                                              MelriRa.Infrastructure.Crosscutting.Enum.FormatoHora
                                                                                              .HoraMinuto),
                                                                              HelperTime.FormatarHora(x.DataHoraFinal,
                                                                                              MelriRa.Infrastructure.Crosscutting.Enum.FormatoHora
                                                                                              .HoraMinuto)))
                                                       .ToArray().LinhasParaTexto());
                if (DialogoFactory.MostrarDialogoSimNao(mensagemHorario) != MessageBoxResult.Yes)
                {
                    // Returning an already-started empty task ends the save without calling
                    // base.Gravar, so nothing is persisted when the user declines.
                    return Task.Factory.StartNew(() => { });
                }
            }

            // The rest of the series is updated before this appointment is saved, so a failure in
            // the series update does not stop the save.
            AplicarNosProximosDaSerie(dtoAtualizado);
            return base.Gravar();
        }

        private void AplicarNosProximosDaSerie(AgendamentoDto dto)
        {
            // se o agendamento atualizado for de série
            // perguntar se deseja aplicar a alteração nos próximos da série
            // se sim
            // atualizar em lote os próximos da mesma série
            if (!dto.PossuiSerie)
                return;
            // Declining here keeps the change local to this appointment. The save itself still
            // continues in Gravar.
            if (DialogoFactory.MostrarDialogoSimNao($"Este agendamento é o {dto.PosicaoNaSerieToText} de uma série.\nAplicar as alterações aos próximos agendamentos da série?") != MessageBoxResult.Yes)
                return;
            try
            {
                // Reading .Result blocks until the series update finishes. Any failure is caught
                // below and shown, and then Gravar goes on to the base save.
                Otus.Infraestrutura.Models.DadosSistema.GetService().Canal(
                    service => service.AtualizarProximosDaSerieAsync(dto).Result);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        private bool PodeAbrirRecorrencia()
        {
            return Formulario.IsNotNull() && Formulario.Valido;
        }

        private void AbrirRecorrencia()
        {
            try
            {
                var agendamentoDto = Formulario.ToDto<AgendamentoDto>();
                // The recurrence screen receives a snapshot of the current form as a DTO, plus a
                // callback it can call to close this view.
                var parametros = new NavigationParameters { { "Dto", agendamentoDto }, { "FecharOrigem", new Action(FecharAposRecorrencia) } };
                Navegar("RecorrenciaFichaView", navigationResult => { /*nada*/ }, parametros);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Turning off the close confirmation first lets the view close without asking the user
        /// again after the recurrence screen is done.
        /// </summary>
        private void FecharAposRecorrencia()
        {
            DisableConfirmOnClose();
            FecharView();
        }

        public ICommand RecorrenciaCommand { get; set; }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // A view model supplied by the caller is used as it is. One is built only when it is
            // missing.
            if (navigationParameters["AgendamentoViewModel"].IsNull())
            {
                AgendamentoDto dto = navigationParameters["AgendamentoDto"] as AgendamentoDto;
                string identificador = navigationParameters["Identificador"] as string;

                if (!string.IsNullOrEmpty(identificador))
                {
                    // A non-empty identifier takes precedence: the appointment is reloaded from
                    // the service and any passed AgendamentoDto is ignored.
                    dto = Otus.Infraestrutura.Models.DadosSistema.GetService().Canal(service => service.ObterPorId(identificador));
                    navigationParameters.Add("AgendamentoViewModel", new AgendamentoViewModel(dto));
                }
                else
                {
                    navigationParameters.Add("AgendamentoViewModel", new AgendamentoViewModel(dto));
                }
            }

            base.OnParametroInformado(sender, navigationParameters);
        }
    }
}
