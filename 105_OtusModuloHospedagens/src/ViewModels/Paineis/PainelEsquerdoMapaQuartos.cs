/*
 * View model for the left panel of the room map, which shows each room's booking as a scheduler
 * appointment and keeps the scheduler in step with the room list panel and the right-hand detail
 * panels. ProjetarQuartos fills full master lists of rooms and room rows, plus displayed copies
 * that the situation and grouping filters rebuild from those master lists. Load builds the
 * appointment colour labels and the situation filter; UnLoad detaches both filter handlers, so
 * ProjetarQuartos and Load must both have run before it. Resizing an appointment (AlterarData) or
 * dragging it to another room (TransferirQuarto) checks for conflicts, recalculates the daily
 * prices through PreencherPreco, saves through the hospedagem service and refreshes the right
 * panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;
using DevExpress.Xpf.Scheduler;
using DevExpress.XtraScheduler;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Hospedagens.ViewModels.MapaQuartos;

namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    /// <summary>
    /// Left panel (IPainel) that the left and right selectors switch between; it reads and drives
    /// sibling panels through those selectors instead of holding direct references to them.
    /// </summary>
    public class PainelEsquerdoMapaQuartos : UpdateViewBindableBase, IPainel
    {
        /// <summary>
        /// Selector for the right-hand panels, used to fill the booking detail panel or switch to
        /// the booking, reservation and maintenance forms.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;
        /// <summary>
        /// Selector for the left-hand panels, used to reach PainelEsquerdoListaQuartos so its
        /// selection, search state and groupings stay in line with the map.
        /// </summary>
        private readonly Seletor<IPainel> _seletorEsquerdo;
        /// <summary>
        /// Master copy of every projected room; the displayed Quartos list is rebuilt from it
        /// whenever the situation filter changes.
        /// </summary>
        private readonly Lista<QuartoViewModel> _quartos;
        /// <summary>
        /// Master copy of every room row, used to rebuild QuartosAgrupados when the room-grouping
        /// filter changes.
        /// </summary>
        private readonly Lista<QuartosAgrupadosViewModel> _quartosAgrupados;
        private readonly IWService _service;


        /// <summary>
        /// Quartos, QuartosAgrupados and AgrupamentosQuartos stay null until ProjetarQuartos runs,
        /// and the situation labels stay null until Load runs.
        /// </summary>
        public PainelEsquerdoMapaQuartos(
            IWService service,
            Seletor<IPainel> seletorDireito,
            Seletor<IPainel> seletorEsquerdo)
        {
            PodeFechar = true;
            _service = service;
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            _quartos = new Lista<QuartoViewModel>();
            _quartosAgrupados = new Lista<QuartosAgrupadosViewModel>();

            // Passing false as the third argument to these DevExpress DelegateCommands keeps their
            // CanExecute from being re-queried automatically through the WPF CommandManager.
            EditarCommand = new DelegateCommand<object>(Editar, PodeEditar, false);
            AlterouItemSelecionadoCommand = new DelegateCommand<object>(AlterouItemSelecionado, PodeAlterarItemSelecionado, false);
            AlterarDataCommand = new AsyncCommand<object>(AlterarData, PodeAlterarItemSelecionado);
            TransferirQuartoCommand = new AsyncCommand<object>(TransferirQuarto, PodeAlterarItemSelecionado);
            FecharCommand = new DelegateCommand(FecharMethod);
        }

        /// <summary>
        /// Set to false while a resize or transfer is running and set back to true in their finally
        /// blocks.
        /// </summary>
        public bool PodeFechar
        {
            get => GetProperty(() => PodeFechar);
            set => SetProperty(() => PodeFechar, value);
        }

        /// <summary>
        /// Blocks resizing, dragging and selection changes on the map while the room list panel is
        /// still searching rooms.
        /// </summary>
        private bool PodeAlterarItemSelecionado(object obj)
        {
            return !_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisandoQuartos;
        }

        public bool Habilitado
        {
            get => GetProperty(() => Habilitado);
            set => SetProperty(() => Habilitado, value);
        }

        public bool PodeAtualizar
        {
            get => GetProperty(() => PodeAtualizar);
            set => SetProperty(() => PodeAtualizar, value);
        }

        /// <summary>
        /// Displayed, filtered room list bound to the scheduler; it is replaced with a new instance
        /// on each ProjetarQuartos call.
        /// </summary>
        public Lista<QuartoViewModel> Quartos { get; set; }
        public Lista<QuartosAgrupadosViewModel> QuartosAgrupados { get; set; }

        /// <summary>
        /// Scheduler appointment labels, one per room situation, carrying its code, description and
        /// parsed colour; filled in Load.
        /// </summary>
        public AppointmentLabelCollection CorQuartos { get; set; }
        /// <summary>
        /// Situation filter options; its selection change runs
        /// SituacaoQuartosOnAlterouItemSelecionadoEvent.
        /// </summary>
        public Lista<SituacaoQuarto> SituacaoQuartos { get; set; }

        /// <summary>
        /// Room groupings offered as a filter; its selection change runs
        /// AgrupamentosQuartosOnAlterouItemSelecionadoEvent.
        /// </summary>
        public Lista<AgrupamentoQuartoDto> AgrupamentosQuartos { get; set; }


        /// <summary>
        /// The Cor* properties each return the colour string stored for one situation code in
        /// SituacoesQuartos, read again on every get.
        /// </summary>
        public string CorOcupado
        {
            get => SituacoesQuartos.ObterPorCodigo((int) eSituacaoQuarto.Ocupado).Cor;
        }
        public string CorPreReservado
        {
            get => SituacoesQuartos.ObterPorCodigo((int) eSituacaoQuarto.PreReservado).Cor;
        }
        public string CorReservado
        {
            get => SituacoesQuartos.ObterPorCodigo((int) eSituacaoQuarto.Reservado).Cor;
        }
        public string CorAguardandoLimpeza
        {
            get => SituacoesQuartos.ObterPorCodigo((int) eSituacaoQuarto.AguardandoLimpeza).Cor;
        }

        public string CorLimpeza
        {
            get => SituacoesQuartos.ObterPorCodigo((int) eSituacaoQuarto.Limpeza).Cor;
        }
        public string CorManutencao
        {
            get => SituacoesQuartos.ObterPorCodigo((int) eSituacaoQuarto.Manutencao).Cor;
        }
        public string CorAguardandoManutencao
        {
            get => SituacoesQuartos.ObterPorCodigo((int) eSituacaoQuarto.AguardandoManutencao).Cor;
        }

        /// <summary>
        /// Runs when an appointment is resized: obj is the scheduler's AppointmentResizeEventArgs,
        /// and the new period is taken from EditedAppointment.
        /// </summary>
        private async Task AlterarData(object obj)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Processando...");
                // The loader is already shown here, and a null argument still reaches the finally
                // block, which hides it.
                if (HelperObject.IsNull(obj))
                {
                    return;
                }

                PodeFechar = false;
                var itemSelecionado = obj as AppointmentResizeEventArgs;

                // Appointment ids match room view model ids, so the source appointment id finds
                // the booking being resized.
                var quartoViewModel = Quartos?.Itens?.FirstOrDefault(x => x.Id.Equals(itemSelecionado.SourceAppointment.Id));
                if (HelperObject.IsNull(quartoViewModel))
                {
                    DialogoFactory.MostrarDialogoConfirma("Ocorreu uma falha, por favor, tente novamente.", false, HorizontalAlignment.Center);
                    return;
                }

                // Loads every booking for the same room number, waiting synchronously on the
                // service task, so the new period can be checked against them.
                var hospedagemList = HelperIEnumerable.ToListEmptyWhenNull(_service.Canal<IHospedagemModuleService, Task<IEnumerable<HospedagemDto>>>(x => x.ObterReservasPorNumeroQuarto(quartoViewModel.Hospedagem.Quarto)).Result);
                
                // The booking being edited is excluded by Id so it never conflicts with itself;
                // any other booking that overlaps the new start and end stops the change.
                if (hospedagemList != null && hospedagemList.Where(x => x.Id != quartoViewModel.Hospedagem.Id).Any(x => VerificarPeriodos(x.DataPrevisaoCheckIn,x.DataPrevisaoCheckOut,itemSelecionado.EditedAppointment.Start, itemSelecionado.EditedAppointment.End)))
                {
                    DialogoFactory.MostrarDialogoConfirma("O quarto ja possui uma reserva para o período.", false, HorizontalAlignment.Center);
                    return;
                }
                
                // Reserved or pre-reserved bookings keep their period in the forecast check-in and
                // check-out fields, and stays in progress keep it in the stay start and end dates,
                // so only the matching pair is changed.
                if (quartoViewModel.Hospedagem.IsReservadoPreReservado)
                {
                    quartoViewModel.Hospedagem.PrevisaoCheckIn = itemSelecionado.EditedAppointment.Start;
                    quartoViewModel.Hospedagem.PrevisaoCheckOut = itemSelecionado.EditedAppointment.End;
                }
                else
                {
                    quartoViewModel.Hospedagem.DataInicialHospedagem = itemSelecionado.EditedAppointment.Start;
                    quartoViewModel.Hospedagem.DataFinalHospedagem = itemSelecionado.EditedAppointment.End;
                }

                // Prices are rebuilt per hour or per day according to the system setting, keeping
                // saved values for slots still inside the new period.
                quartoViewModel.Hospedagem.ValoresDiaria = PreencherPreco(quartoViewModel.Hospedagem,DadosSistema.ConfiguracaoDto.Geral.CalcularPrecoPorHoraHospedagem.Valor);

                // A DateTime.MinValue start or end on the edited appointment means no valid period
                // was received, so nothing is saved.
                if (itemSelecionado.EditedAppointment.Start.Equals(DateTime.MinValue) ||
                    itemSelecionado.EditedAppointment.End.Equals(DateTime.MinValue))
                {
                    DialogoFactory.MostrarDialogoConfirma("Não foi possível alterar. Por favor, tente novamente.", false, HorizontalAlignment.Center);
                    return;
                }

                // After saving, the booking is fetched again by its reference so the view model
                // and right panel show the server's state.
                await _service.Canal<IHospedagemModuleService, Task<HospedagemDto>>(x => x.AtualizarHospedagem(quartoViewModel.Hospedagem));

                var hospedagem = _service.Canal<IHospedagemModuleService, Task<HospedagemDto>>(x => x.ObterHospedagemReferencia(quartoViewModel.Id.ToString())).Result;

                var view = new QuartoViewModel(hospedagem.Quarto, quartoViewModel.DescricaoAgrupamento, hospedagem);
                quartoViewModel.Hospedagem = hospedagem;
                _seletorDireito.Get<PainelDireitoHospedagem>().Preencher(view);
            }
            catch (Exception exception)
            {
                // The exception is written to the console and rethrown, so the command still sees
                // the failure; the finally block runs in either case.
                Console.WriteLine(exception);
                throw;
            }
            finally
            {
                // Runs on every exit path, including the early returns, so the loader is never
                // left showing and the panel can be closed again.
                LoaderProcessoService.EsconderLoader();
                PodeFechar = true;
            }
        }

        /// <summary>
        /// True when the stored period and the new period overlap, with strict comparisons so
        /// periods that only touch do not count. Example: stored 10:00–12:00 and new 11:00–13:00
        /// matches the first test; stored 10:00–12:00 and new 12:00–14:00 fails all four tests,
        /// since 12:00 &lt; 12:00 and 14:00 &lt;= 12:00 are both false.
        /// </summary>
        public static bool VerificarPeriodos(DateTime dataInicialCadastrada, DateTime dataFinalCadastrada, DateTime dataInicialNova, DateTime dataFinalNova)
        {
            return (dataInicialCadastrada < dataInicialNova && dataInicialNova < dataFinalCadastrada) ||
                   (dataInicialCadastrada < dataFinalNova && dataFinalNova <= dataFinalCadastrada) ||
                   (dataInicialNova < dataInicialCadastrada && dataFinalNova > dataFinalCadastrada) ||
                   (dataInicialCadastrada < dataFinalNova && dataInicialNova < dataFinalCadastrada);
        }

        /// <summary>
        /// Builds one price entry per hour (when horas is true) or per day, counting from the
        /// booking's start, either forecast check-in or stay start depending on the booking state.
        /// Each slot reuses a saved entry with the same date (and hour), and new slots get the
        /// price from ObterValorNovaDiaria. A zero count still yields one slot. Example in day
        /// mode: if the helper counts 3 days from the 10th, entries are made for the 10th, 11th and
        /// 12th.
        /// </summary>
        public IEnumerable<PeriodoPrecoHospedagemDto> PreencherPreco(HospedagemDto hospedagem, bool horas)
        {
            var diarias = new List<PeriodoPrecoHospedagemDto>();
            // A null ValoresDiaria is read as an empty list, so every slot then gets the new
            // price.
            var diariasSalvas = HelperIEnumerable.ToListEmptyWhenNull(hospedagem.ValoresDiaria);
            var dataInicial = hospedagem.IsReservadoPreReservado ? hospedagem.PrevisaoCheckIn : hospedagem.DataInicialHospedagem;
            var dataFinal = hospedagem.IsReservadoPreReservado ? hospedagem.PrevisaoCheckOut : hospedagem.DataFinalHospedagem;


            // Worked out once before the loop, so every new slot in the period gets the same
            // value.
            var valorNovaDiaria =  ObterValorNovaDiaria(diariasSalvas, hospedagem, dataInicial, dataFinal);


            if (horas)
            {
                var quantidadeDeDatasEntreDatas = HelperDate.QuantasHorasEntreDatasArredondado(dataInicial, dataFinal);
                // A booking that begins and ends in the same hour (or on the same day, below)
                // still gets one price entry.
                var laco = quantidadeDeDatasEntreDatas.Equals(0) ? 1 : quantidadeDeDatasEntreDatas;

                for (var i = 0; i < laco; i++)
                {
                    var dataAtual = hospedagem.IsReservadoPreReservado ? hospedagem.PrevisaoCheckIn.AddHours(i) : hospedagem.DataInicialHospedagem.AddHours(i);
                    // Saved entries match by calendar date and, in hourly mode, also by hour, so
                    // values already charged for slots that remain are kept.
                    var diariaSalva = diariasSalvas.FirstOrDefault(x => MesmaDataDiaria(x, dataAtual, true));
                    diarias.Add(diariaSalva ?? new PeriodoPrecoHospedagemDto
                    {
                        Data = dataAtual,
                        Valor = valorNovaDiaria
                    });
                }
            }
            else
            {
                // Both ends are reduced to their dates first, so in day mode the times of day do
                // not change the count.
                var quantidadeDeDatasEntreDatasSemHoras = HelperDate.QuantosDiasEntreDatas(dataFinal.Date, dataInicial.Date);
                var laco = quantidadeDeDatasEntreDatasSemHoras.Equals(0) ? 1 : quantidadeDeDatasEntreDatasSemHoras;

                for (var i = 0; i < laco; i++)
                {
                    var dataAtual = hospedagem.IsReservadoPreReservado ? hospedagem.PrevisaoCheckIn.AddDays(i) : hospedagem.DataInicialHospedagem.AddDays(i);
                    var diariaSalva = diariasSalvas.FirstOrDefault(x => MesmaDataDiaria(x, dataAtual, false));
                    diarias.Add(diariaSalva ?? new PeriodoPrecoHospedagemDto
                    {
                        Data = dataAtual,
                        Valor = valorNovaDiaria
                    });
                }
            }

            return diarias;
        }

        /// <summary>
        /// Compares the calendar date first; in hourly mode the hour must match as well, while
        /// minutes and seconds are ignored.
        /// </summary>
        private static bool MesmaDataDiaria(PeriodoPrecoHospedagemDto diariaSalva, DateTime dataAtual, bool horas)
        {
            if (!diariaSalva.Data.Date.Equals(dataAtual.Date))
            {
                return false;
            }

            return !horas || diariaSalva.Data.Hour.Equals(dataAtual.Hour);
        }


        /// <summary>
        /// Chooses the price for new slots. With no per-guest prices in the room's price period, it
        /// falls back to the last saved value, or 0 when none is saved. With a guest count of zero
        /// or less it takes the first per-guest price.
        /// </summary>
        private decimal ObterValorNovaDiaria(List<PeriodoPrecoHospedagemDto> diariasSalvas,  HospedagemDto hospedagem, DateTime dataInicial, DateTime dataFinal)
        {
            var precoDiariaPadrao = diariasSalvas.LastOrDefault()?.Valor ?? 0;

            var periodoPreco = ObterPeriodoPrecoQuarto(hospedagem.Quarto, dataInicial, dataFinal);
            
            if (!(periodoPreco?.PrecoPorQuantidadeHospede?.Any() ?? false))
            {
                return precoDiariaPadrao;
            }

            if (hospedagem.QuantidadeHospedes <= 0)
            {
                return periodoPreco.PrecoPorQuantidadeHospede.FirstOrDefault()?.PrecoPeriodo ?? precoDiariaPadrao;
            }

            //do contrario, verificar  o preço da qunatidade de hóspedes do quarto, ja que o periodo de preco existe
            if (!periodoPreco.PrecoPorQuantidadeHospede.Select(x => x.QuantidadeHospede).Contains(hospedagem.QuantidadeHospedes))
            {
                // A guest count missing from the table takes the last listed price. Example:
                // prices for 1, 2 and 3 guests and a booking for 5 uses the price listed for 3.
                return periodoPreco.PrecoPorQuantidadeHospede.LastOrDefault()?.PrecoPeriodo ?? precoDiariaPadrao;
            }
            
            return periodoPreco.PrecoPorQuantidadeHospede.FirstOrDefault(x => x.QuantidadeHospede.Equals(hospedagem.QuantidadeHospedes))?.PrecoPeriodo ?? precoDiariaPadrao;
        }

        /// <summary>
        /// Fetches the room's grouping synchronously and keeps price periods whose validity
        /// overlaps the booking; when none overlaps, all of the grouping's periods are used.
        /// Returns null when the grouping or its periods are missing.
        /// </summary>
        private PeriodoPrecoQuartoDto ObterPeriodoPrecoQuarto(int quarto, DateTime dataInicial, DateTime dataFinal)
        {
            var agrupamentoPorQuarto = _service.Canal<IAgrupamentoQuartoModuleService, Task<AgrupamentoQuartoDto>>(x => x.ObterAgrupamentoQuartoEspecifico(quarto)).Result;
            var periodosPrecos = agrupamentoPorQuarto?.PeriodosPrecos?.Where(x =>
                (x.DataHoraVigenciaInicial < dataInicial && dataFinal < x.DataHoraVigenciaFinal) ||
                (x.DataHoraVigenciaInicial < dataFinal && dataFinal <= x.DataHoraVigenciaFinal) ||
                (dataInicial < x.DataHoraVigenciaInicial && dataFinal > x.DataHoraVigenciaFinal) ||
                (x.DataHoraVigenciaInicial < dataFinal && dataInicial < x.DataHoraVigenciaFinal)).ToList();

            periodosPrecos = periodosPrecos?.Any() ?? false ? periodosPrecos : agrupamentoPorQuarto?.PeriodosPrecos?.ToList();
            
            // Prefers a period whose validity strictly contains the booking start, and otherwise
            // the first candidate.
            return periodosPrecos?.FirstOrDefault(x => x.DataHoraVigenciaInicial < dataInicial && x.DataHoraVigenciaFinal > dataInicial) ?? periodosPrecos?.FirstOrDefault();
        }

        /// <summary>
        /// Marks a room as awaiting cleaning by sending a new booking record that carries only the
        /// room number, a status-change history entry and the awaiting-cleaning situation code
        /// through AdicionarHospedagem.
        /// </summary>
        public async Task SetarQuartoAguardandoLimpeza(int quarto)
        {
            var situacaoQuarto =
                SituacoesQuartos.ObterPorCodigo((int) eSituacaoQuarto.AguardandoLimpeza);


            // The history list starts from whatever HistoricoHospedagem the new record already
            // holds, and the old situation description is read from that same new record.
            var hospedagem = new HospedagemDto {Quarto = quarto};
            var historicos = new Lista<HistoricoHospedagemDto>();
            historicos.Adicionar(hospedagem.HistoricoHospedagem);

            historicos.Adicionar(new HistoricoHospedagemDto
            {
                DataHora = DateTime.Now,
                Usuario = $"{DadosSistema.NomeUsuario}",
                Titulo = $"Alteração de status",
                NovaSituacaoQuarto = new SituacaoHospedagemDto
                {
                    Codigo = situacaoQuarto.Codigo,
                    Descricao = situacaoQuarto.Descricao,
                    Cor = situacaoQuarto.Cor
                },
                SituacaoAntiga = hospedagem.SituacaoHospedagem.Descricao,
                IsCheckOut = false
            });
            hospedagem.HistoricoHospedagem = historicos.Itens;
            hospedagem.SituacaoHospedagem.Codigo = situacaoQuarto.Codigo;
            hospedagem = await _service.Canal<IHospedagemModuleService, Task<HospedagemDto>>(service => service.AdicionarHospedagem(hospedagem));
        }

        private void SituacaoQuartosOnAlterouItemSelecionadoEvent(object sender,
            SituacaoQuarto situacao)
        {
            if (situacao?.Codigo != SituacoesQuartos.Todos.Codigo)
            {
                Quartos.Limpar();
                Quartos.Adicionar(_quartos.Itens.Where(x => x.Hospedagem.SituacaoHospedagem.Codigo.Equals(situacao.Codigo)));
            }
            else
            {
                Quartos.Limpar();
                Quartos.Adicionar(_quartos.Itens);
            }
        }

        /// <summary>
        /// obj is the SchedulerControl. The first selected appointment picks the booking shown in
        /// the right panel and the row selected in the room list panel; with nothing selected, both
        /// are cleared.
        /// </summary>
        private void AlterouItemSelecionado(object obj)
        {
            var chedule = obj as SchedulerControl;
            if (chedule.SelectedAppointments.Count > 0)
            {
                var idquarto = chedule.SelectedAppointments.FirstOrDefault()?.Id;

                var viewModel = Quartos.Itens.FirstOrDefault(x => x.Id.Equals(idquarto));

                _seletorDireito.Get<PainelDireitoHospedagem>().Preencher(viewModel);
                // Keeps the room list panel on the same booking that is selected in the scheduler.
                _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.Posicionar(x => x.Id.Equals(viewModel.Id));
            }
            else
            {
                _seletorDireito.Get<PainelDireitoHospedagem>().Preencher(null);
                _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado = null;
            }
        }

        /// <summary>
        /// Editing needs at least one selected appointment, a projected room list and no room
        /// search running.
        /// </summary>
        private bool PodeEditar(object obj)
        {
            var schedule = obj as SchedulerControl;
            var qtde = schedule.SelectedAppointments.Count;
            return qtde > 0 && HelperObject.IsNotNull(Quartos) && !_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisandoQuartos;
        }

        /// <summary>
        /// Opens the first selected booking in the form that suits its state: the reservation form
        /// for reserved or pre-reserved bookings, and the booking form otherwise.
        /// </summary>
        private void Editar(object obj)
        {
            var schedule = obj as SchedulerControl;
            if (schedule.SelectedAppointments.Count > 0)
            {
                var idQuarto = schedule.SelectedAppointments.FirstOrDefault()?.Id;
                var quarto = Quartos.Itens.FirstOrDefault(x => x.Id.Equals(idQuarto));
                if (quarto.Hospedagem.IsReservadoPreReservado)
                {
                    _seletorDireito.Get<PainelFichaReservaHospedagem>().ProjetarHospedagem(quarto.Hospedagem);
                    _seletorDireito.Selecionar<PainelFichaReservaHospedagem>();
                }
                else
                {
                    _seletorDireito.Get<PainelFichaHospedagem>().ProjetarHospedagem(quarto.Hospedagem);
                    _seletorDireito.Selecionar<PainelFichaHospedagem>();
                }

            }
        }

        /// <summary>
        /// Enables this panel only while the right selector's current panel is of type T.
        /// </summary>
        public void Habilitar<T>(Seletor<IPainel> seletorDireito)
        {
            Habilitado = HelperObject.Is<T>(seletorDireito.Painel);
        }

        /// <summary>
        /// Replaces the booking with the same Id in both the displayed and master lists, then
        /// updates the room list panel, the right panel and the totals tooltip.
        /// </summary>
        public void Atualizar(HospedagemDto hospedagemDto)
        {
            if (HelperObject.IsNull(hospedagemDto))
            {
                return;
            }

            var quartoExistente = Quartos.Itens.FirstOrDefault(x => x.Id.Equals(hospedagemDto.Id));
            // The group description is kept from the existing view model, because the DTO only
            // carries the room number.
            var quartoAtualizado = new QuartoViewModel(hospedagemDto.Quarto, quartoExistente?.DescricaoAgrupamento, hospedagemDto);

            Quartos.Substituir(x => x.Id.Equals(quartoAtualizado.Id), quartoAtualizado);
            _quartos.Substituir(x => x.Id.Equals(quartoAtualizado.Id), quartoAtualizado);

            _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().AtualizarHospedagem(quartoAtualizado.Hospedagem);
            _seletorDireito.Get<PainelDireitoHospedagem>().Preencher(quartoAtualizado);
            RaisePropertyChanged(() => ToolTipTotais);
        }

        /// <summary>
        /// Takes the booking out of both lists and out of the room list panel, then shows it in the
        /// right panel.
        /// </summary>
        public void Remover(HospedagemDto hospedagemDto)
        {
            if (HelperObject.IsNull(hospedagemDto))
            {
                return;
            }

            // The existing item is found by room number only to reuse its group description;
            // removal below goes by booking Id.
            var quartoExistente = Quartos.Itens.FirstOrDefault(x => x.Numero.Equals(hospedagemDto.Quarto));
            var quartoAtualizado = new QuartoViewModel(hospedagemDto.Quarto, quartoExistente.DescricaoAgrupamento, hospedagemDto);

            Quartos.Remover(Quartos.Itens.FirstOrDefault(x => x.Id.Equals(quartoAtualizado.Id)));
            _quartos.Remover(_quartos.Itens.FirstOrDefault(x => x.Id.Equals(quartoAtualizado.Id)));
            _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Remover(quartoAtualizado);
            _seletorDireito.Get<PainelDireitoHospedagem>().Preencher(quartoAtualizado);
        }

        /// <summary>
        /// Entry point that loads the map. Both room lists get the given rooms, one row per
        /// distinct numeric room number is built in ascending order, and the groupings filter is
        /// set up. Each call creates new displayed lists and subscribes the grouping handler on the
        /// new AgrupamentosQuartos.
        /// </summary>
        public void ProjetarQuartos(IEnumerable<QuartoViewModel> quartos,
            IEnumerable<AgrupamentoQuartoDto> grupoQuartos)
        {
            _quartos.Limpar();
            _quartos.Adicionar(quartos);

            Quartos = new Lista<QuartoViewModel>();
            Quartos.Adicionar(quartos);

            QuartosAgrupados = new Lista<QuartosAgrupadosViewModel>();

            // Rooms with several bookings share one row. Example: two bookings in room 101 give
            // one row captioned "Quarto 101" with the group description of the first of them on a
            // second line.
            foreach (var agrupado in quartos.GroupBy(x => HelperObject.ToInt(x.Numero)).ToList().OrderBy(x => x.Key))
            {
                QuartosAgrupados.Adicionar(
                    QuartosAgrupadosViewModel.Criar()
                        .ComNumeroQuarto(agrupado.Key)
                        .ComDescricaoQuarto($"Quarto {agrupado.Key}\n" +
                                            $"({quartos.FirstOrDefault(y => y.Numero.Equals(agrupado.Key)).DescricaoAgrupamento})"));
            }

            // The full set of rows is kept here so the grouping filter can rebuild
            // QuartosAgrupados later.
            _quartosAgrupados.Limpar();
            _quartosAgrupados.Adicionar(QuartosAgrupados.Itens);

            AgrupamentosQuartos = new Lista<AgrupamentoQuartoDto>();
            AgrupamentosQuartos.Adicionar(grupoQuartos);
            AgrupamentosQuartos.PosicionarNoUltimo();
            // The handler is attached after PosicionarNoUltimo, so that call runs before this
            // class's grouping handler is attached.
            AgrupamentosQuartos.AlterouItemSelecionadoEvent += AgrupamentosQuartosOnAlterouItemSelecionadoEvent;
        }

        private void
            AgrupamentosQuartosOnAlterouItemSelecionadoEvent(object sender, AgrupamentoQuartoDto agrupamentoQuartoDto)
        {
            if (agrupamentoQuartoDto?.Id != "Todos")
            {
                QuartosAgrupados.Limpar();

                foreach (var grupo in agrupamentoQuartoDto.QuartosVinculados)
                {
                    QuartosAgrupados.Adicionar(_quartosAgrupados.Itens.Where(x => x.Numero.Equals(grupo)));
                }
            }
            else
            {
                QuartosAgrupados.Limpar();
                QuartosAgrupados.Adicionar(_quartosAgrupados.Itens);
            }
        }

        /// <summary>
        /// Summary for the displayed rooms. The total counts distinct room numbers, so a room with
        /// two bookings counts once, while the late and today counters count bookings.
        /// </summary>
        public string ToolTipTotais
        {
            get => $"Total de quartos: {Quartos.Itens.Select(x => x.Numero).Distinct().Count()}\n" +
                   $"Check-in atrasado: {Quartos.Itens.Count(x => x.CheckInAtrasado)} \n" +
                   $"Check-out atrasado: {Quartos.Itens.Count(x => x.CheckoutAtrasado)} \n" +
                   $"Entra hoje: {Quartos.Itens.Count(x => x.EntraHoje)} \n" +
                   $"Sai hoje: {Quartos.Itens.Count(x => x.SaiHoje)}";
        }

        public bool PodeVoltar()
        {
            return true;
        }

        /// <summary>
        /// Resets the room list panel to its default situation, clears its rooms and returns the
        /// left selector to its starting panel.
        /// </summary>
        public void FecharMethod()
        {
            _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PosicionarConfiguracaoSituacaoPadrao();
            _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.Limpar();
            _seletorEsquerdo.VoltarTudo();
        }

        /// <summary>
        /// Reads the update permission, builds the scheduler colour labels and the situation
        /// filter, and refreshes the totals tooltip.
        /// </summary>
        public void Load()
        {
            PodeAtualizar =
                DadosSistema
                    .VerificarPermissao<Hospedagem,
                        Atualizar>();

            //Carregar situacoes de quartos
            CorQuartos = new AppointmentLabelCollection();
            CorQuartos.Clear();

            foreach (var dado in SituacoesQuartos.Dados)
            {
                // Each label's id is the situation code, the same key used to colour appointments;
                // ColorConverter throws if a stored colour string cannot be parsed.
                CorQuartos.Add(CorQuartos.CreateNewLabel(dado.Codigo,
                    dado.Descricao,
                    string.Empty,
                    (Color) ColorConverter.ConvertFromString(dado.Cor)));
            }

            SituacaoQuartos = new Lista<SituacaoQuarto>();
            SituacaoQuartos.Adicionar(SituacoesQuartos.Dados);
            // Situation codes 7, 5 and 6 are dropped from the filter options only; they still get
            // colour labels above.
            SituacaoQuartos.Remover(SituacaoQuartos.Itens.FirstOrDefault(x => x.Codigo.Equals(7)));
            SituacaoQuartos.Remover(SituacaoQuartos.Itens.FirstOrDefault(x => x.Codigo.Equals(5)));
            SituacaoQuartos.Remover(SituacaoQuartos.Itens.FirstOrDefault(x => x.Codigo.Equals(6)));
            SituacaoQuartos.PosicionarNoUltimo();
            // Attached after PosicionarNoUltimo, so that call runs before this class's situation
            // filter handler is attached.
            SituacaoQuartos.AlterouItemSelecionadoEvent += SituacaoQuartosOnAlterouItemSelecionadoEvent;

            RaisePropertyChanged(() => ToolTipTotais);
        }

        /// <summary>
        /// Disposes the displayed lists and labels and detaches both filter handlers;
        /// SituacaoQuartos and AgrupamentosQuartos are used without null checks, so Load and
        /// ProjetarQuartos must have run first.
        /// </summary>
        public void UnLoad()
        {
            Quartos?.Dispose();
            QuartosAgrupados?.Dispose();
            CorQuartos?.Dispose();
            SituacaoQuartos.AlterouItemSelecionadoEvent -= SituacaoQuartosOnAlterouItemSelecionadoEvent;
            AgrupamentosQuartos.AlterouItemSelecionadoEvent -= AgrupamentosQuartosOnAlterouItemSelecionadoEvent;
        }

        public ICommand EditarCommand { get; set; }
        public ICommand AlterouItemSelecionadoCommand { get; set; }
        public ICommand AlterarDataCommand { get; set; }
        public ICommand TransferirQuartoCommand { get; set; }
        public ICommand FecharCommand { get; protected set; }

        /// <summary>
        /// Runs when an appointment is dropped on another room: HitResource.Id is the target room
        /// number and SourceAppointment supplies the period. The booking is reloaded, its history
        /// gets a transfer entry, and an occupied room's restaurant items move to the new room. It
        /// is then given the target room, that room's grouping, the period and fresh prices, saved,
        /// and, for an occupied room, the user picks what happens to the room left behind.
        /// </summary>
        private async Task TransferirQuarto(object obj)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Processando...");
                PodeFechar = false;
                if (HelperObject.IsNull(obj))
                {
                    return;
                }

                var itemSelecionado = obj as AppointmentDragEventArgs;

                var quartoViewModel = Quartos.Itens.FirstOrDefault(x => x.Id.Equals(itemSelecionado.SourceAppointment.Id));
                // Only occupied rooms record an origin room below, so only they move consumption
                // items and ask about the vacated room.
                var quartoOcupado = HelperObject.Is<QuartoOcupadoViewModel>(quartoViewModel);

                var hospedagemAtualizada =
                    await _service.Canal<IHospedagemModuleService, Task<HospedagemDto>>(service =>
                        service.ObterHospedagemReferencia(quartoViewModel.Hospedagem.Id));

                // Stays 0 unless the room was occupied; that value decides the vacated-room prompt
                // at the end.
                var quartoHospedagemOrigem = 0;
                if (quartoOcupado)
                {
                    quartoHospedagemOrigem = hospedagemAtualizada.Quarto;
                }

                var historicos = new Lista<HistoricoHospedagemDto>();
                historicos.Adicionar(hospedagemAtualizada.HistoricoHospedagem);

                historicos.Adicionar(new HistoricoHospedagemDto
                {
                    DataHora = DateTime.Now,
                    Usuario = $"{DadosSistema.NomeUsuario}",
                    Titulo = "Transferência de quarto",
                    NovaSituacaoQuarto = new SituacaoHospedagemDto
                    {
                        Codigo = hospedagemAtualizada.SituacaoHospedagem.Codigo,
                        Descricao = hospedagemAtualizada.SituacaoHospedagem.Descricao,
                        Cor = hospedagemAtualizada.SituacaoHospedagem.Cor
                    },
                    Observacao = $"Transferido do quarto {hospedagemAtualizada.Quarto} para o quarto {HelperObject.ToInt(itemSelecionado.HitResource.Id)}.",
                    SituacaoAntiga = hospedagemAtualizada.SituacaoHospedagem.Descricao,
                    IsCheckOut = false
                });

                var itensQuartoNovo = new List<ItemMesaContaDto>();

                // Items move one at a time to the target room, and the first item returned by each
                // call is kept. When the room is not occupied or has no items, Itens becomes an
                // empty list.
                if (quartoOcupado && hospedagemAtualizada.Itens.Any())
                {
                    foreach (var itemMesaContaDto in hospedagemAtualizada.Itens)
                    {
                        var transferido = await _service.Canal<IRestauranteModuleService, Task<IEnumerable<ItemMesaContaDto>>>(y => y.TransferirItensMesaConta(new[] {itemMesaContaDto}, itemMesaContaDto.NumeroMesaConta, false, HelperObject.ToInt(itemSelecionado.HitResource.Id)));
                        itensQuartoNovo.Add(transferido.FirstOrDefault());
                    }
                }
                hospedagemAtualizada.Itens = new List<ItemMesaContaDto>();
                hospedagemAtualizada.Itens = itensQuartoNovo;
                hospedagemAtualizada.Quarto = HelperObject.ToInt(itemSelecionado.HitResource.Id);
                hospedagemAtualizada.HistoricoHospedagem = historicos.Itens;
                // The new grouping is the one in the room list panel whose linked rooms include
                // the target room number.
                hospedagemAtualizada.AgrupamentoReferencia = _seletorEsquerdo
                    .Get<PainelEsquerdoListaQuartos>()
                    .AgrupamentosQuartos
                    .Itens
                    .FirstOrDefault(x => x.QuartosVinculados.Contains(HelperObject.ToInt(itemSelecionado.HitResource.Id))).Id;

                // As in AlterarData, reservations update the forecast check-in and check-out, and
                // stays in progress update the stay dates.
                if (quartoViewModel.Hospedagem.IsReservadoPreReservado)
                {
                    hospedagemAtualizada.PrevisaoCheckIn = itemSelecionado.SourceAppointment.Start;
                    hospedagemAtualizada.PrevisaoCheckOut = itemSelecionado.SourceAppointment.End;
                }
                else
                {
                    hospedagemAtualizada.DataInicialHospedagem = itemSelecionado.SourceAppointment.Start;
                    hospedagemAtualizada.DataFinalHospedagem = itemSelecionado.SourceAppointment.End;
                }
                
                // Prices are recalculated after the dates are set, because PreencherPreco reads
                // the period from the booking and the price table from the new room's grouping.
                hospedagemAtualizada.ValoresDiaria = PreencherPreco(hospedagemAtualizada, DadosSistema.ConfiguracaoDto.Geral.CalcularPrecoPorHoraHospedagem.Valor);
                
                // A MinValue start or end on the dragged appointment stops the transfer before
                // anything is saved.
                if (itemSelecionado.SourceAppointment.Start.Equals(DateTime.MinValue) ||
                    itemSelecionado.SourceAppointment.End.Equals(DateTime.MinValue))
                {
                    DialogoFactory.MostrarDialogoConfirma("Não foi possível transferir. Por favor, tente novamente.", false, HorizontalAlignment.Center);
                    return;
                }

                // The saved booking returned by the service replaces the view model's booking and
                // is shown in the right panel.
                var hospedagem = await _service.Canal<IHospedagemModuleService, Task<HospedagemDto>>(service => service.AtualizarHospedagem(hospedagemAtualizada));

                var view = new QuartoViewModel(hospedagem.Quarto, quartoViewModel.DescricaoAgrupamento, hospedagem);
                quartoViewModel.Hospedagem = hospedagem;
                _seletorDireito.Get<PainelDireitoHospedagem>().Preencher(view);

                // Only an occupied room leaves a vacated origin room, so only then is the user
                // asked what to do with it.
                if (quartoHospedagemOrigem > 0)
                {
                    var qtQtdQuartoOcupado = new Lista<KeyValuePair<int, string>>();
                    qtQtdQuartoOcupado.Adicionar(new KeyValuePair<int, string>(1,"Livre"));
                    qtQtdQuartoOcupado.Adicionar(new KeyValuePair<int, string>(2,"Aguardando limpeza"));
                    qtQtdQuartoOcupado.Adicionar(new KeyValuePair<int, string>(3,"Aguardando manutenção"));

                    // Key 1 (free) needs no further call; key 2 marks the origin room as awaiting
                    // cleaning, and key 3 opens the maintenance panel for it.
                    var id = DialogoFactory.MostrarDialogoComboBox(
                        "Informe a situação desejada para o quarto anteriormente ocupado",
                        "Situações disponíveis",
                        qtQtdQuartoOcupado.Itens, "Value", true);

                    // The early return still runs the finally block, so the loader is hidden and
                    // the panel can be closed again.
                    if (id.Key.Equals(2))
                    {
                        await SetarQuartoAguardandoLimpeza(quartoHospedagemOrigem);
                        return;
                    }

                    if(id.Key.Equals(3))
                    {
                        _seletorDireito.Get<PainelDireitoManutencao>().Preencher(quartoHospedagemOrigem);
                        _seletorDireito.Selecionar<PainelDireitoManutencao>();
                    }
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                throw;
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
                PodeFechar = true;
            }
        }
    }
}
