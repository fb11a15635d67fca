/*
 * Backs a scheduler screen of appointments. Setting Datas fetches the appointments for those dates
 * into a full private list, rebuilds the per-user filter entries from it, and copies the filtered
 * subset into Agendamentos, which is what the screen shows. Commands act on the first selected
 * scheduler appointment, matched to a view model by Id or by Location text. They add, edit, cancel
 * or repeat it, open person, animal or movement screens, generate a DAV-OS, or open a report. A
 * reload flag set before leaving lets OnParametroInformado reload once on return. A Navigated
 * handler, subscribed after some navigations, writes the generated movement back onto the
 * appointment.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Scheduler;
using DevExpress.XtraScheduler;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Module.Creators2;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Resources;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Services;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Mensagens;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Recorrencia;
using Otus.Infraestrutura.Views.Recorrencia;
using Otus.Modulo.Agendamentos.Models;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.Agendamentos.ViewModels
{
    public class AgendamentoListaViewModel : BaseMinimizar
    {
        /// <summary>
        /// Session used for all permission checks made through VerificarPermissao on the session
        /// rather than on DadosSistema.
        /// </summary>
        private readonly ISessao _sessao;
        /// <summary>
        /// Gateway to remote service contracts: each Canal call names the contract and the result
        /// type, and runs the given lambda against that contract.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Set to true just before navigating to a form that may change data. OnParametroInformado
        /// consumes it: it resets the flag and reloads the current dates once.
        /// </summary>
        private bool _recarregarAoVoltar;
        /// <summary>
        /// Unfiltered source of truth, while Agendamentos is only its filtered copy. Any removal or
        /// replacement must touch this list and then call AplicarFiltro. Otherwise the next filter
        /// pass would bring back removed items or drop new ones.
        /// </summary>
        private List<AgendamentoViewModel> _todosAgendamentos = new List<AgendamentoViewModel>();

        /// <summary>
        /// One entry per distinct user reference found in the full list. Each entry is given
        /// AplicarFiltro as its callback.
        /// </summary>
        public ObservableCollection<UsuarioFiltroItem> UsuariosDisponiveis { get; } = new ObservableCollection<UsuarioFiltroItem>();

        public AgendamentoListaViewModel(ISessao sessao, IWService service)
        {
            _sessao = sessao;
            _service = service;
            Agendamentos = new ObservableCollection<AgendamentoViewModel>();
            // Assigned through the Datas setter, whose change callback is DatasChanged, so the
            // starting value is the current date and time.
            Datas = new List<DateTime> { DateTime.Now };
            SelectedAppointments = new ObservableCollection<Appointment>();
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar, true);
            AdicionarDoubleClickCommand = new AsyncCommand<object>(AdicionarDoubleClick, PodeAdicionarDoubleClick);
            EditarCommand = new AsyncCommand(Editar, PodeEditar);
            OutrasInformacoesPessoaCommand = new AsyncCommand<object>(OutrasInformacoesPessoa, PodeOutrasInformacoesPessoa);
            NavegarParaAnimalCommand = new AsyncCommand<object>(NavegarParaAnimal, PodeNavegarParaAnimal);
            AdicionarRecorrenciaCommand = new AsyncCommand<object>(AdicionarRecorrencia, PodeAdicionarRecorrencia);
            GerarDavOsCommand = new AsyncCommand<object>(GerarDavOs, PodeGerarDavOs);
            NavegarMovimentacaoCommand = new AsyncCommand<object>(NavegarMovimentacao, PodeNavegarMovimentacao);
            CancelarCommand = new AsyncCommand<object>(Cancelar, PodeCancelar);
            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
        }

        /// <summary>
        /// Enabled only with add permission, no appointment selected, and the command parameter
        /// being the scheduler control itself, since its selected interval supplies the times.
        /// </summary>
        private bool PodeAdicionarDoubleClick(object obj)
        {
            return PodeAdicionar() && !SelectedAppointments.Any() && obj is SchedulerControl;
        }

        /// <summary>
        /// Runs on a scheduler taken from the current synchronization context, so navigation
        /// happens on the thread that issued the command. For example, selecting the cells from
        /// 09:00 to 09:30 opens the add form prefilled with start 09:00 and end 09:30.
        /// </summary>
        private Task AdicionarDoubleClick(object obj)
        {
            return Task.Factory.StartNew(() =>
            {
                var selectedAppointments = obj as SchedulerControl;
                NavegarFichaAdicionar(new AgendamentoViewModel(new AgendamentoDto()
                {
                    DataHoraInicial = selectedAppointments.SelectedInterval.Start, DataHoraFinal = selectedAppointments.SelectedInterval.End
                }));
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private bool PodeAdicionar()
        {
            return _sessao.VerificarPermissao<Agendamento, Adicionar>();
        }

        private void Adicionar()
        {
            NavegarFichaAdicionar(new AgendamentoViewModel());
        }

        /// <summary>
        /// The flag is set before navigating so that the return from the add form triggers a reload
        /// of the current dates.
        /// </summary>
        private void NavegarFichaAdicionar(AgendamentoViewModel agendamentoViewModel)
        {
            _recarregarAoVoltar = true;
            Navegar("AgendamentoFichaAdicionarView", o =>
            {
            }, new NavigationParameters()
            {
                {typeof(AgendamentoViewModel).Name, agendamentoViewModel}
            });
        }

        public ICommand AdicionarCommand { get; set; }
        public ICommand AdicionarDoubleClickCommand { get; set; }
        public ICommand EditarCommand { get; set; }

        /// <summary>
        /// Looks up the first selected appointment's Id in the displayed list and hands that view
        /// model to the update form. The reload flag is set inside the task, before navigating.
        /// </summary>
        private Task Editar()
        {
            var id = SelectedAppointments.FirstOrDefault().Id;
            var viewModel = Agendamentos.FirstOrDefault(x => x.Id.Equals(id));
            return Task.Factory.StartNew(() =>
            {
                _recarregarAoVoltar = true;
                Navegar("AgendamentoFichaAtualizarView", o =>
                {
                }, new NavigationParameters()
                {
                    {typeof(AgendamentoViewModel).Name, viewModel}
                });
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private bool PodeEditar()
        {
            // Checks only that the displayed list exists and that the user has update permission.
            // Whether something is selected is not part of this check.
            return Agendamentos.IsNotNull() && _sessao.VerificarPermissao<Agendamento, Atualizar>();
        }

        /// <summary>
        /// The parameter is a text. The appointment chosen is the first displayed one whose Id text
        /// occurs anywhere inside it. Its person reference is passed to the person information
        /// screen.
        /// </summary>
        private Task OutrasInformacoesPessoa(object obj)
        {
            var location = obj as string;
            var viewModel = Agendamentos.FirstOrDefault(x => location.Contains(x.Id.ToString()));
            return Task.Factory.StartNew(() =>
            {
                Navegar("PessoasOutrasInformacoesFichaView", o =>
                {
                }, new NavigationParameters()
                {
                    {"PessoasOutrasInformacoesReferencia", viewModel.PessoaReferencia}
                });
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private bool PodeOutrasInformacoesPessoa(object obj)
        {
            var referencia = obj as string;
            // Any missing piece disables the command: a non-string parameter, no selection, or an
            // empty or null list.
            if (referencia.IsNull() || !SelectedAppointments.Any() || Agendamentos.IsNull() || !Agendamentos.Any()) return false;
            var id = SelectedAppointments.FirstOrDefault().Id;
            var agendamento = Agendamentos.FirstOrDefault(x => x.Id.Equals(id));
            if (agendamento.IsNull()) return false;
            // Requires the selected appointment to have a person, the parameter text to contain
            // its Dto Id, and permission to view a person's other information.
            return !string.IsNullOrWhiteSpace(agendamento.PessoaReferencia) && referencia.Contains(agendamento.Dto.Id) && DadosSistema.VerificarPermissao<Pessoa, VisualizarOutrasInformacoes>();
        }

        /// <summary>
        /// Same lookup as OutrasInformacoesPessoa. The animal reference is sent as search text to
        /// the animal list, or an empty text when it is missing.
        /// </summary>
        private Task NavegarParaAnimal(object obj)
        {
            var location = obj as string;
            var viewModel = Agendamentos.FirstOrDefault(x => location.Contains(x.Id.ToString()));
            return Task.Factory.StartNew(() =>
            {
                Navegar("AnimalListaView", o =>
                {
                }, new NavigationParameters()
                {
                    {"InformacaoPesquisa", viewModel.AnimalReferencia.ToStringOrEmpty()}
                });
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private bool PodeNavegarParaAnimal(object obj)
        {
            var referencia = obj as string;
            if (referencia.IsNull() || !SelectedAppointments.Any() || Agendamentos.IsNull() || !Agendamentos.Any()) return false;
            var id = SelectedAppointments.FirstOrDefault().Id;
            var agendamento = Agendamentos.FirstOrDefault(x => x.Id.Equals(id));
            if (agendamento.IsNull()) return false;
            // Mirrors PodeOutrasInformacoesPessoa, but needs an animal reference and animal view
            // permission instead.
            return !string.IsNullOrWhiteSpace(agendamento.AnimalReferencia) && referencia.Contains(agendamento.Dto.Id) && DadosSistema.VerificarPermissao<Animal, Visualizar>();
        }

        /// <summary>
        /// Picks the first displayed appointment whose Id text equals the Location of any selected
        /// appointment. It passes that appointment's Dto, plus a new recurrence view model built
        /// from it, to the recurrence form. The Navigated handler is subscribed after navigating.
        /// </summary>
        private Task AdicionarRecorrencia(object obj)
        {
            var agendamentoViewModel = Agendamentos.FirstOrDefault(x => SelectedAppointments.Select(y => y.Location).Contains(x.Id.ToString()));
            return Task.Factory.StartNew(() =>
            {
                var navigationParameters = new NavigationParameters { { "Dto", agendamentoViewModel.Dto }, { "RecorrenciaViewModel", new RecorrenciaViewModel(agendamentoViewModel.Dto) } };
                _recarregarAoVoltar = true;
                Navegar(nameof(RecorrenciaFichaView), navigationResult =>
                {

                }, navigationParameters);
                NavigationService.Navigated += NavigationServiceOnNavigated;
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private bool PodeAdicionarRecorrencia(object obj)
        {
            // Disabled when no displayed appointment matches a selected Location. Otherwise it
            // depends only on add permission.
            if (Agendamentos.FirstOrDefault(x => SelectedAppointments.Select(y => y.Location).Contains(x.Id.ToString()))
                .IsNull())
                return false;
            return DadosSistema.VerificarPermissao<Agendamento, Adicionar>();
        }

        /// <summary>
        /// An appointment belonging to a series is routed to the series dialog. A single one is
        /// confirmed with yes/no. Declining returns a task that does nothing, so the command still
        /// completes normally.
        /// </summary>
        private Task Cancelar(object obj)
        {
            var id = SelectedAppointments.FirstOrDefault().Id;
            var viewModel = Agendamentos.FirstOrDefault(x => x.Id.Equals(id));

            if (viewModel.Dto.PossuiSerie)
                return CancelarDaSerie(viewModel);

            var result = DialogoFactory.MostrarDialogoSimNao($"Deseja cancelar o agendamento \"{viewModel.ToolTip}?\"");
            if (result != MessageBoxResult.Yes) return Task.Factory.StartNew(() => { });

            return CancelarAgendamento(viewModel);
        }

        /// <summary>
        /// Marks the Dto as cancelled and removes it from both the displayed and the full list. The
        /// returned task is the remote update call. This removal does not rebuild the user filter
        /// list.
        /// </summary>
        private Task CancelarAgendamento(AgendamentoViewModel viewModel)
        {
            viewModel.Dto.Cancelado = true;
            Agendamentos.Remove(viewModel);
            _todosAgendamentos.Remove(viewModel);
            return _service.Canal<IAgendamentoModuleService, Task<AgendamentoDto>>(x => x.AtualizarAsync(viewModel.Dto));
        }

        /// <summary>
        /// Offers two choices. Code 1 cancels only this appointment through CancelarAgendamento.
        /// Code 2 calls CancelarSerie with the series reference and this start time. That call
        /// returns how many appointments were cancelled, and the count is shown to the user.
        /// Closing the dialog without a choice does nothing.
        /// </summary>
        private Task CancelarDaSerie(AgendamentoViewModel viewModel)
        {
            var tipos = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto {Codigo = 1, Descricao = "Somente este agendamento"},
                new CodigoDescricaoDto {Codigo = 2, Descricao = "Este e os próximos da série"}
            };
            var selected = DialogoFactory.MostrarDialogoComboBox($"Este agendamento é o {viewModel.Dto.PosicaoNaSerieToText} de uma série. O que deseja cancelar?",
                "Cancelar agendamento", tipos, nameof(CodigoDescricaoDto.Descricao), true);

            if (selected.IsNull())
                return Task.Factory.StartNew(() => { });

            if (selected.Codigo == 1)
                return CancelarAgendamento(viewModel);

            // This service call is synchronous, so the count is known before the local list is
            // trimmed and the message is shown.
            var contador = _service.Canal<IAgendamentoModuleService, long>(x => x.CancelarSerie(viewModel.Dto.SerieReferencia, viewModel.Dto.DataHoraInicial));

            RemoverProximosDaSerie(viewModel);
            DialogoFactory.MostrarDialogoConfirma($"{contador} agendamento(s) da série foram cancelados.");
            return Task.Factory.StartNew(() => { });
        }

        /// <summary>
        /// Removes, from the full list only, every loaded appointment in the same series starting
        /// at or after this one. For a weekly series of five where the third is chosen, the third,
        /// fourth and fifth go. The user filter and the displayed list are then rebuilt from what
        /// remains.
        /// </summary>
        private void RemoverProximosDaSerie(AgendamentoViewModel viewModel)
        {
            foreach (var proximo in _todosAgendamentos.Where(x =>
                         x.Dto.SerieReferencia.Equals(viewModel.Dto.SerieReferencia) &&
                         x.Dto.DataHoraInicial >= viewModel.Dto.DataHoraInicial).ToList())
            {
                _todosAgendamentos.Remove(proximo);
            }
            AtualizarUsuariosDisponiveis();
            AplicarFiltro();
        }

        /// <summary>
        /// Tied to a key event: only the Delete key with at least one selected appointment and
        /// update permission enables cancelling.
        /// </summary>
        private bool PodeCancelar(object obj)
        {
            var args = obj as KeyEventArgs;
            return args?.Key == Key.Delete && SelectedAppointments.IsNotNull() && SelectedAppointments.Any() &&
                   Agendamentos.IsNotNull() && _sessao.VerificarPermissao<Agendamento, Atualizar>();
        }

        public ObservableCollection<AgendamentoViewModel> Agendamentos { get; set; }

        /// <summary>
        /// Rebuilds the filter entries from scratch. Appointments without a user are skipped, and
        /// the rest are grouped by user reference. The label is the first appointment's user name,
        /// or the reference itself when that name is null. The new entries are new objects, and
        /// this code copies no earlier Selecionado state onto them.
        /// </summary>
        private void AtualizarUsuariosDisponiveis()
        {
            UsuariosDisponiveis.Clear();
            var usuarios = _todosAgendamentos
                .Where(x => !string.IsNullOrEmpty(x.UsuarioReferencia))
                .GroupBy(x => x.UsuarioReferencia)
                .Select(g => new UsuarioFiltroItem(
                    g.First().UsuarioNome ?? g.Key,
                    g.Key,
                    AplicarFiltro));
            foreach (var usuario in usuarios)
                UsuariosDisponiveis.Add(usuario);
        }

        /// <summary>
        /// With no user ticked, every loaded appointment is shown. Otherwise only appointments of
        /// ticked users are shown. For example, with users A and B loaded and only A ticked, B's
        /// appointments disappear from the screen but stay in the full list.
        /// </summary>
        private void AplicarFiltro()
        {
            var selecionados = UsuariosDisponiveis.Where(x => x.Selecionado).Select(x => x.Referencia).ToList();
            var filtrados = selecionados.Any()
                ? _todosAgendamentos.Where(x => selecionados.Contains(x.UsuarioReferencia)).ToList()
                : _todosAgendamentos;
            // The displayed collection is cleared and refilled in place, not replaced, so anything
            // bound to this same instance keeps working.
            Agendamentos.Clear();
            Agendamentos.AddRange(filtrados);
        }

        public ObservableCollection<Appointment> SelectedAppointments
        {
            get => GetProperty(() => SelectedAppointments);
            set => SetProperty(() => SelectedAppointments, value);
        }

        public IList<DateTime> Datas
        {
            get => GetProperty(() => Datas);
            set => SetProperty(() => Datas, value, DatasChanged);
        }

        /// <summary>
        /// Change callback of Datas, also called directly after returning from a form. It awaits
        /// the search for the current dates and turns each Dto into a projected view model. That
        /// result replaces the full list, and then the user filter and the displayed list are
        /// rebuilt in that order.
        /// </summary>
        private async void DatasChanged()
        {
            var result = await _service.Canal<IAgendamentoModuleService, Task<IEnumerable<AgendamentoDto>>>(service => service.Pesquisar(Datas));
            _todosAgendamentos = result.Select(dto => { var vm = new AgendamentoViewModel(dto); vm.ProjectedAsViewModel(); return vm; }).ToList();
            AtualizarUsuariosDisponiveis();
            AplicarFiltro();
        }

        /// <summary>
        /// Without view permission the view closes, shows access denied, and returns before the
        /// base handler runs. Otherwise any returned AgendamentoDto is merged first, and then a
        /// pending reload runs once.
        /// </summary>
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            if (!_sessao.VerificarPermissao<Agendamento, Visualizar>())
            {
                FecharView();
                DialogoFactory.MostrarDialogoConfirma(Messages.AcessoNegado);
                return;
            }
            Atualizar(navigationParameters["AgendamentoDto"] as AgendamentoDto);
            if (_recarregarAoVoltar)
            {
                _recarregarAoVoltar = false;
                DatasChanged();
            }
            base.OnParametroInformado(sender, navigationParameters);
        }

        /// <summary>
        /// A missing or null AgendamentoDto parameter is ignored. Otherwise it is projected and
        /// merged by Id.
        /// </summary>
        private void Atualizar(AgendamentoDto agendamentoDto)
        {
            if (agendamentoDto.IsNull()) return;
            var item = new AgendamentoViewModel(agendamentoDto);
            item.ProjectedAsViewModel();
            Substituir(item);
        }

        /// <summary>
        /// Replaces the loaded appointment with the same Id at its position. An unknown Id is
        /// inserted at the front, so a newly added appointment appears first. The filter entries
        /// and the displayed list are then rebuilt.
        /// </summary>
        public void Substituir(AgendamentoViewModel item)
        {
            var itemToRemove = _todosAgendamentos.FirstOrDefault(x => x.Id.Equals(item.Id));
            var index = _todosAgendamentos.IndexOf(itemToRemove);
            if (index >= 0)
            {
                _todosAgendamentos[index] = item;
            }
            else
            {
                _todosAgendamentos.Insert(0, item);
            }
            AtualizarUsuariosDisponiveis();
            AplicarFiltro();
        }

        /// <summary>
        /// Needs a displayed appointment matching a selected Location that has a person reference,
        /// since the DAV-OS is built for that person.
        /// </summary>
        private bool PodeGerarDavOs(object obj)
        {
            var viewModel = Agendamentos.FirstOrDefault(x => SelectedAppointments.Select(y => y.Location).Contains(x.Id.ToString()));
            if (viewModel.IsNull()) return false;
            return SelectedAppointments.Any() && Agendamentos.IsNotNull() && !string.IsNullOrWhiteSpace(viewModel.PessoaReferencia);
        }

        /// <summary>
        /// Warns when the appointment already produced a DAV-OS and stops unless the user confirms.
        /// A new DAV movement is filled by the movement service, and the person is loaded
        /// synchronously. The client's payment form and the appointment's animal are copied in, and
        /// the movement is flagged as coming from an appointment. After navigation, the Navigated
        /// handler is subscribed to record the result.
        /// </summary>
        private async Task GerarDavOs(object obj)
        {
            try
            {
                var viewModel = Agendamentos.FirstOrDefault(x => x.Id.Equals(SelectedAppointments.FirstOrDefault().Id));

                if (viewModel.DavOsGerado > 0)
                {
                    var resultado = DialogoFactory.MostrarDialogoSimNao($"Agendamento já gerou o DAV-OS {viewModel.DavOsGerado}. Deseja continuar?");
                    if (resultado != MessageBoxResult.Yes)
                        return;
                }

                var movimentacaoDto = new MovimentacaoDto(TipoMovimentacao.Dav);

                var dto = await _service.Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoBaseDto>>(service => service.AtualizarDtoAsync(movimentacaoDto));

                dto.Pessoa = _service.Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(viewModel.PessoaReferencia));

                dto.ToDo<MovimentacaoDto>(x =>
                {
                    x.FormaPagamento = dto.Pessoa.Cliente.FormaPagamento;
                    x.Animais = PreencherAnimalDavOs(viewModel);
                });

                dto.To<MovimentacaoDto>().OrigemAgendamento = true;

                // When configuration requires an open shift for financial movements and none is
                // open, the method stops here without navigating. The finally block still hides
                // the loader.
                if (DadosSistema.ConfiguracaoDto.Geral.PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto.Valor && !DadosSistema.TurnoAberto) return;

                Navegar("DavOsFichaAdicionarView", navigationResult =>
                {

                }, new NavigationParameters
                {
                    {"MovimentacaoDto", dto}
                });
                Resolucao.Reset();
                NavigationService.Navigated += NavigationServiceOnNavigated;
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Returns an empty list or a list with exactly one entry, the appointment's animal,
        /// depending on whether an animal reference exists.
        /// </summary>
        public List<MovimentacaoAnimalDto> PreencherAnimalDavOs(AgendamentoViewModel viewModel)
        {
            var animais = new List<MovimentacaoAnimalDto>();
            if (!string.IsNullOrEmpty(viewModel.AnimalReferencia))
            {
                var animalMovimentacao = new MovimentacaoAnimalDto
                {
                    AnimalReferencia = viewModel.AnimalReferencia,
                    AnimalNome = viewModel.AnimalNome
                };
                animais.Add(animalMovimentacao);
                return animais;
            }
            return animais;
        }

        /// <summary>
        /// Reacts only to navigations carrying a MovimentacaoDto. It stores that movement's Id and
        /// number on both the currently selected appointment's view model and its Dto, then sends
        /// an update without awaiting it. A thrown exception is written to the console and
        /// rethrown.
        /// </summary>
        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            try
            {
                var movimentacaoDto = regionNavigationEventArgs.NavigationContext.Parameters["MovimentacaoDto"] as MovimentacaoDto;

                if (movimentacaoDto.IsNull()) return;

                var viewModel = Agendamentos.FirstOrDefault(x => x.Id.Equals(SelectedAppointments.FirstOrDefault().Id));
                viewModel.MovimentacaoReferencia = movimentacaoDto.Id;
                viewModel.Dto.MovimentacaoReferencia = movimentacaoDto.Id;
                viewModel.DavOsGerado = movimentacaoDto.Numero;
                viewModel.Dto.DavOsGerado = movimentacaoDto.Numero;
                _service.Canal<IAgendamentoModuleService, Task<AgendamentoDto>>(service => service.AtualizarAsync(viewModel.Dto));
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
            finally
            {
                // Unsubscribes only when the target address contains "Agendamento", that is, on
                // the way back to an appointment screen. The handler therefore stays attached
                // across the intermediate movement screens.
                if (regionNavigationEventArgs.NavigationContext.Uri.OriginalString.Contains("Agendamento"))
                {
                    Resolucao.Update();
                    NavigationService.Navigated -= NavigationServiceOnNavigated;
                }
            }
        }

        /// <summary>
        /// Opens the outgoing movement list restricted to the selected appointment's movement
        /// reference, with its checkbox hidden. Resolucao is reset even if navigation throws, and
        /// the Navigated handler is attached in a task afterwards.
        /// </summary>
        private Task NavegarMovimentacao(object obj)
        {
            try
            {
                var viewModel = Agendamentos.FirstOrDefault(x => x.Id.Equals(SelectedAppointments.FirstOrDefault().Id));
                var selecao = new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoSaidaListaView", _ => { }, true);
                selecao.AdicionarParametro("Identificador", viewModel.MovimentacaoReferencia);
                selecao.AdicionarParametro("OcultarCheckbox", true);
                Navegar(selecao);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
            finally
            {
                Resolucao?.Reset();
            }

            return Task.Factory.StartNew(() => { NavigationService.Navigated += NavigationServiceOnNavigated; });
        }

        /// <summary>
        /// Enabled only when the matched appointment already has a movement reference to open.
        /// </summary>
        private bool PodeNavegarMovimentacao(object obj)
        {
            var viewModel = Agendamentos.FirstOrDefault(x => SelectedAppointments.Select(y => y.Location).Contains(x.Id.ToString()));
            if (viewModel.IsNull()) return false;
            return SelectedAppointments.Any() && Agendamentos.IsNotNull() && !string.IsNullOrWhiteSpace(viewModel.MovimentacaoReferencia);
        }

        /// <summary>
        /// Opens the report form, passing the fixed creator item number as the ItemModuloCreator
        /// parameter.
        /// </summary>
        private void Visualizar()
        {
            Navegar("RelatorioFichaView", navigationResult =>
            {

            }, new NavigationParameters { { "ItemModuloCreator", 82 } });
        }

        private bool PodeVisualizar()
        {
            // Requires the appointment-report flag and a check against the two administrator role
            // types.
            return DadosSistema.PodeVisualizarRelatorioAgendamento && DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria));
        }

        public ICommand AdicionarRecorrenciaCommand { get; set; }

        public ICommand GerarDavOsCommand { get; set; }

        public ICommand NavegarMovimentacaoCommand { get; set; }

        public ICommand CancelarCommand { get; set; }

        public ICommand OutrasInformacoesPessoaCommand { get; set; }

        public ICommand NavegarParaAnimalCommand { get; set; }

        public ICommand VisualizarRelatorioCommand { get; set; }

        /// <summary>
        /// Empties the displayed and selected collections before the base disposal. The full
        /// private list is left as it is.
        /// </summary>
        public override void Dispose()
        {
            Agendamentos?.Clear();
            SelectedAppointments?.Clear();
            base.Dispose();
        }
    }
}
