/*
 * A screen that generates and saves the recurrence of an appointment. When navigated to, it takes
 * the AgendamentoDto and a closing action from the navigation parameters and supplies a
 * RecorrenciaViewModel if the caller did not. Saving collects the DTOs of the non-base generated
 * occurrences and asks the user to confirm any overlaps with existing appointments. It then
 * appends the selected frequency to the DTO's recurrence history and sends the DTO and occurrences
 * to the service. After a successful save it closes itself and then the originating view.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Infraestrutura.ViewModels.Recorrencia
{
    public class RecorrenciaFichaViewModel : FichaBase<AgendamentoDto, RecorrenciaViewModel>
    {
        /// <summary>
        /// This comes from the "FecharOrigem" parameter and runs only after a successful save.
        /// </summary>
        Action _fecharOrigemAction;

        public RecorrenciaFichaViewModel() : base("Recorrência do agendamento")
        {
            GravarCommand = new AsyncCommand(async () => await Gravar(), PodeGravar);

            DisableConfirmOnClose();
        }

        /// <summary>
        /// The AsyncCommand uses this check, so saving stays disabled until a form exists and
        /// reports itself valid.
        /// </summary>
        Boolean PodeGravar() => Formulario.IsNotNull() && Formulario.Valido;

        async Task Gravar()
        {
            try
            {
                // If the first tab's view model is not a RecorrenciaViewModel, the cast yields
                // null and saving stops without a message.
                var model = ((RecorrenciaFormulario)Formulario).Abas.FirstOrDefault().ViewModel as RecorrenciaViewModel;
                if (model.IsNull())
                    return;

                // A null item list counts as empty. Items flagged EhBase are left out, so only the
                // other occurrences are sent.
                var ocorrencias = HelperIEnumerable.ToListEmptyWhenNull(model.AgendamentosCriados.Itens)
                    .Where(x => !x.EhBase)
                    .Select(x => x.AgendamentoDto)
                    .ToList();

                if (!ocorrencias.Any()) {
                    DialogoFactory.MostrarDialogoConfirma("Nenhum agendamento foi gerado para a recorrência.");
                    return;
                }

                // Declining the overlap dialog cancels the save before the loader appears.
                if (!ConfirmarSobreposicoes(ocorrencias))
                    return;

                LoaderProcessoService.MostrarLoader("Salvando agendamento(s)...");

                // The new history is the existing Dto.Recorrencias followed by the currently
                // selected frequency.
                var lista = new Lista<HistoricoRecorrenciaDto>();
                lista.Adicionar(Dto.Recorrencias);
                lista.Adicionar(model.ObterFrequenciaSelecionada());
                Dto.Recorrencias = lista.Itens;

                await DadosSistema.GetService().Canal<IAgendamentoModuleService, Task<IEnumerable<AgendamentoDto>>>(
                    service => service.AdicionarRecorrenciaAsync(Dto, ocorrencias));

                // These run only when the service call completes. An exception skips both closes
                // and is shown instead.
                FecharView();
                _fecharOrigemAction?.Invoke();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                // The finally block runs on every path, including the early returns, so the loader
                // is always hidden on the main thread.
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
            }
        }

        Boolean ConfirmarSobreposicoes(IEnumerable<AgendamentoDto> ocorrencias)
        {
            // This is a blocking service query for existing appointments of Dto.UsuarioReferencia
            // that clash with the occurrences. It returns true when none clash or when the user
            // answers Yes.
            var sobreposicoes = HelperIEnumerable.ToListEmptyWhenNull(DadosSistema.GetService()
                .Canal<IAgendamentoModuleService, IEnumerable<AgendamentoDto>>(
                    service => service.ObterSobreposicoesDaRecorrencia(Dto.UsuarioReferencia, ocorrencias)));

            if (!sobreposicoes.Any())
                return true;

            // Only the first 10 clashes are listed, one line each with subject and start; with 25
            // clashes the other 15 are not shown.
            var detalhe = sobreposicoes.Take(10).Select(x =>
                $"{x.Assunto} {HelperDate.FormatarData(x.DataHoraInicial, MelriRa.Infrastructure.Crosscutting.Enum.FormatoData.dataHoraCompletaMinutosSimples)}\n");

            return DialogoFactory.MostrarDialogoSimNao(
                $"Horário sobrepõe outro agendamento:\n{HelperString.LinhasParaTexto(detalhe.ToArray())}Continuar?") ==
                   MessageBoxResult.Yes;
        }

        protected override void OnParametroInformado(object sender, Prism.Regions.NavigationParameters navigationParameters)
        {
            Dto = navigationParameters["Dto"] as AgendamentoDto;
            _fecharOrigemAction = navigationParameters["FecharOrigem"] as Action;

            // Without a DTO the view shows a message and closes, skipping base processing.
            if (HelperObject.IsNull(Dto))
            {
                DialogoFactory.MostrarDialogoConfirma("Selecione um agendamento para gerar a recorrência.");
                base.FecharView();
                return;
            }

            // A caller-supplied RecorrenciaViewModel is reused, and one is created from Dto only
            // when absent.
            if (navigationParameters["RecorrenciaViewModel"] == null)
                navigationParameters.Add("RecorrenciaViewModel", new RecorrenciaViewModel(Dto));

            base.OnParametroInformado(sender, navigationParameters);
        }

        public AgendamentoDto Dto { get; set; }

        public ICommand GravarCommand { get; set; }
    }
}
