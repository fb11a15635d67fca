/*
 * View model for the left panel of a rental scheduler map. It loads active rentals from a service,
 * splits them into reserved items (status code 1) and all other codes, and exposes them to a
 * DevExpress scheduler along with one row per rentable object and a colour label per status. Two
 * lists are kept: Locacoes is what the view shows, possibly filtered by status, and _locacoes is
 * the full set the filter rebuilds from. Selecting, editing or resizing an appointment pushes that
 * rental into the right panel through the right selector. Load must run first: it builds the
 * status list and attaches the filter handler that UnLoad detaches.
 */
#region

using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.Scheduler;
using DevExpress.XtraScheduler;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Locacoes;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Locacoes;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Locacoes.ViewModels.MapaLocacoes;
using Color = System.Windows.Media.Color;
using ColorConverter = System.Windows.Media.ColorConverter;

#endregion

namespace Otus.Modulo.Locacoes.ViewModels.Paineis
{
    public class PainelEsquerdoMapaLocacoes : UpdateViewBindableBase, IPainel
    {
        private readonly Seletor<IPainel> _seletorDireito;
        private readonly Seletor<IPainel> _seletorEsquerdo;
        private readonly IWService _service;

        /// <summary>
        /// Full unfiltered set of rentals. Preencher fills it, and Adicionar, Atualizar and Remover
        /// change it together with Locacoes, so clearing a status filter restores every item.
        /// </summary>
        private readonly Lista<LocacaoMapaViewModel> _locacoes;

        public PainelEsquerdoMapaLocacoes(
            IWService service,
            Seletor<IPainel> seletorDireito,
            Seletor<IPainel> seletorEsquerdo)
        {
            Locacoes = new Lista<LocacaoMapaViewModel>();
            LocacoesAgrupados = new Lista<LocacoesAgrupadasViewModel>();
            _locacoes = new Lista<LocacaoMapaViewModel>();
            _service = service;
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;

            // The trailing false turns off automatic CommandManager requery, so these CanExecute
            // checks are re-evaluated only when the command is told to raise CanExecuteChanged.
            EditarCommand = new DelegateCommand<object>(Editar, PodeEditar, false);
            AlterouItemSelecionadoCommand = new DelegateCommand<object>(AlterouItemSelecionado, PodeAlterarItemSelecionado, false);
            AlterarDataCommand = new AsyncCommand<object>(AlterarData, PodeAlterarItemSelecionado);
            FecharCommand = new DelegateCommand(FecharMethod);
        }

        public Lista<LocacaoMapaViewModel> Locacoes { get; set; }
        public Lista<LocacoesAgrupadasViewModel> LocacoesAgrupados { get; set; }

        public AppointmentLabelCollection CorLocacoes { get; set; }
        public Lista<SituacaoLocacao> SituacaoLocacoes { get; set; }

        /// <summary>
        /// Colours are looked up by status code; code 1 matches the code Preencher uses for
        /// reserved items.
        /// </summary>
        public string CorAlugado => SituacoesLocacoes.ObterPorCodigo(2).Cor;
        public string CorReservado => SituacoesLocacoes.ObterPorCodigo(1).Cor;

        private bool PodeAlterarItemSelecionado(object obj)
        {
            return true;
        }

        public Lista<LocacaoReservadoViewModel> Reservado { get; set; } = new Lista<LocacaoReservadoViewModel>();
        public Lista<LocacaoAlugadoViewModel> Alugado { get; set; } = new Lista<LocacaoAlugadoViewModel>();

        public bool PesquisandoLocacao { get => GetProperty(() => PesquisandoLocacao); set => SetProperty(() => PesquisandoLocacao, value); }
        public bool Habilitado { get => GetProperty(() => Habilitado); set => SetProperty(() => Habilitado, value); }

        /// <summary>
        /// Runs when an appointment is resized, and expects the scheduler's
        /// AppointmentResizeEventArgs. It returns silently on null input or when the user lacks
        /// update permission on Locacao. Other active rentals of the same object are fetched, the
        /// rental itself is excluded by comparing ids as strings, and the new start and end are
        /// checked for overlap. If any overlap is found, a dialog is shown and the rental's dates
        /// stay unchanged. Otherwise the dates are written into the DTO, saved, and the saved
        /// result refreshes both lists and the right panel.
        /// </summary>
        private async Task AlterarData(object obj)
        {
            if (obj.IsNull() || !DadosSistema.VerificarPermissao<Locacao, Atualizar>())
                return;

            var itemSelecionado = obj as AppointmentResizeEventArgs;
            var locacaoMapaViewModel = Locacoes.Itens.FirstOrDefault(x => x.Id.Equals(itemSelecionado.SourceAppointment.Id));

            var verif3 = _service.Canal<ILocacaoModuleService, System.Collections.Generic.IEnumerable<LocacaoDto>>(x => x.ObterLocacoesEmAtividadePorObjeto(locacaoMapaViewModel.ObjetoId))
                                                                .Where(x => x.Id != locacaoMapaViewModel.Id.ToString())
                                                                .Where(x => VerificarPeriodos(x.DataInicialLocacao, x.DataFinalLocacao, itemSelecionado.EditedAppointment.Start, itemSelecionado.EditedAppointment.End))
                                                                .Any();

            if (verif3)
            {
                DialogoFactory.MostrarDialogoConfirma("O objeto ja possui uma locação para o período.", false, HorizontalAlignment.Center);
                return;
            }


            locacaoMapaViewModel.Locacao.DataInicialLocacao = itemSelecionado.EditedAppointment.Start;
            locacaoMapaViewModel.Locacao.DataFinalLocacao = itemSelecionado.EditedAppointment.End;

            var result = await _service.Canal<ILocacaoModuleService, Task<LocacaoDto>>(x => x.AtualizarLocacao(locacaoMapaViewModel.Locacao));
            Atualizar(result);

            _seletorDireito.Get<PainelDireitoLocacao>().Preencher(new LocacaoMapaViewModel(result));
        }

        /// <summary>
        /// Reports whether a new period overlaps an existing one. For an existing period of 10–20,
        /// a new period of 15–25 matches the first clause, so they overlap. A new period of 20–30
        /// fails every clause, because each test is strict at the shared instant 20, so periods
        /// that only touch count as free. A new period of 5–10 also fails every clause.
        /// </summary>
        public static bool VerificarPeriodos(DateTime dataInicialCadastrada, DateTime dataFinalCadastrada, DateTime dataInicialNova, DateTime dataFinalNova)
        {
            return (dataInicialCadastrada < dataInicialNova && dataInicialNova < dataFinalCadastrada)
                || (dataInicialCadastrada < dataFinalNova && dataFinalNova <= dataFinalCadastrada)
                || (dataInicialNova < dataInicialCadastrada && dataFinalNova > dataFinalCadastrada)
                || (dataInicialCadastrada < dataFinalNova && dataInicialNova < dataFinalCadastrada);
        }

        private void SituacaoLocacoesOnAlterouItemSelecionadoEvent(object sender, SituacaoLocacao situacao)
        {
            if (situacao?.Codigo != SituacoesLocacoes.Todos.Codigo)
            {
                Locacoes.Limpar();
                Locacoes.Adicionar(_locacoes.Itens.Where(x => x.Locacao.SituacaoLocacao.Codigo.Equals(situacao.Codigo)));
                return;
            }

            Locacoes.Limpar();
            Locacoes.Adicionar(_locacoes.Itens);
        }

        /// <summary>
        /// Uses the first selected appointment's id to find its view model, shows it in the right
        /// panel and moves the left panel's list position onto it. With nothing selected, the right
        /// panel is filled with null.
        /// </summary>
        private void AlterouItemSelecionado(object obj)
        {
            var schedulerControl = obj as SchedulerControl;
            if (schedulerControl.SelectedAppointments.Count > 0)
            {
                var id = schedulerControl.SelectedAppointments.FirstOrDefault().Id;
                var viewModel = Locacoes.Itens.FirstOrDefault(x => x.Id.Equals(id));
                
                _seletorDireito.Get<PainelDireitoLocacao>().Preencher(viewModel);
                _seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().Locacoes.Posicionar(x => x.Id.Equals(viewModel.Id));

                return;
            }
            _seletorDireito.Get<PainelDireitoLocacao>().Preencher(null);
        }

        /// <summary>
        /// Enabled only while the scheduler passed as the parameter has a selected appointment and
        /// Locacoes exists.
        /// </summary>
        private bool PodeEditar(object obj)
        {
            return (obj as SchedulerControl).SelectedAppointments.Count > 0
                   && Locacoes.IsNotNull();
        }

        /// <summary>
        /// Asks the service for a refreshed DTO of the first selected rental and waits for it
        /// synchronously through Result. It then loads that DTO into the form panel and switches
        /// the right selector to that panel.
        /// </summary>
        private void Editar(object obj)
        {
            var schedulerControl = obj as SchedulerControl;
            if (schedulerControl.SelectedAppointments.Count <= 0)
                return;

            var id = schedulerControl.SelectedAppointments.FirstOrDefault().Id;
            var viewModel = Locacoes.Itens.FirstOrDefault(x => x.Id.Equals(id));

            var locacao = _service.Canal<ILocacaoModuleService, Task<LocacaoDto>>(service => service.AtualizarDtoAsync(viewModel.Locacao));


            _seletorDireito.Get<PainelFichaLocacao>().ProjetarLocacao(locacao.Result);
            _seletorDireito.Selecionar<PainelFichaLocacao>();
        }

        /// <summary>
        /// Habilitado becomes true only when the right selector's current panel is of type T.
        /// </summary>
        public void Habilitar<T>(Seletor<IPainel> seletorDireito)
        {
            Habilitado = seletorDireito.Painel.Is<T>();
        }

        /// <summary>
        /// Replaces the item with the same Id in both lists, refreshes the right panel and
        /// recomputes the totals tooltip. A null DTO is ignored.
        /// </summary>
        public void Atualizar(LocacaoDto locacaoDto)
        {
            if (locacaoDto.IsNull())
                return;
            var viewModel = new LocacaoMapaViewModel(locacaoDto);
            Locacoes.Substituir(x => x.Id.Equals(viewModel.Id), viewModel);
            _locacoes.Substituir(x => x.Id.Equals(viewModel.Id), viewModel);
            _seletorDireito.Get<PainelDireitoLocacao>().Preencher(viewModel);
            RaisePropertyChanged(() => ToolTipTotais);
        }

        /// <summary>
        /// Adds the new rental to both the visible and the full list, so it stays present after a
        /// filter is cleared.
        /// </summary>
        public void Adicionar(LocacaoDto locacaoDto)
        {
            if (locacaoDto.IsNull())
                return;

            var viewModel = new LocacaoMapaViewModel(locacaoDto);
            Locacoes.Adicionar(viewModel);
            _locacoes.Adicionar(viewModel);
            _seletorDireito.Get<PainelDireitoLocacao>().Preencher(viewModel);
            RaisePropertyChanged(() => ToolTipTotais);
        }

        /// <summary>
        /// The view model built here is used for its Id, to find and remove the matching item from
        /// each list. The right panel is still filled with the removed rental, and the list
        /// selection is cleared.
        /// </summary>
        public void Remover(LocacaoDto locacaoDto)
        {
            if (locacaoDto.IsNull())
                return;

            var viewModel = new LocacaoMapaViewModel(locacaoDto);
            Locacoes.Remover(Locacoes.Itens.FirstOrDefault(x => x.Id.Equals(viewModel.Id)));
            _locacoes.Remover(_locacoes.Itens.FirstOrDefault(x => x.Id.Equals(viewModel.Id)));

            _seletorDireito.Get<PainelDireitoLocacao>().Preencher(viewModel);
            RaisePropertyChanged(() => ToolTipTotais);
            Locacoes.ItemSelecionado = null;
        }

        /// <summary>
        /// Queries page 1 of active rentals with empty search text and hands the result to
        /// Preencher. Errors are written to the console and rethrown. The finally block hides the
        /// loader, clears PesquisandoLocacao and refreshes the totals whether or not the call
        /// succeeded.
        /// </summary>
        public async Task ProjetarLocacoes()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Processando...");
                PesquisandoLocacao = true;

                var pesquisa = new PesquisaDto
                {
                    Informacao = new TextoNumericoDto
                    {
                        Texto = string.Empty
                    },
                    Pagina = 1
                };

                var result = await _service.Canal<ILocacaoModuleService, Task<System.Collections.Generic.IEnumerable<LocacaoDto>>>(x => x.ObterLocacoesAtivas(pesquisa, 99));

                Preencher(result);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
                PesquisandoLocacao = false;
                RaisePropertyChanged(() => ToolTipTotais);
            }
        }

        /// <summary>
        /// Rebuilds every list from the service result. Reserved items are added to Locacoes before
        /// all others, without moving the list position, and _locacoes is then replaced with a copy
        /// of that order.
        /// </summary>
        private void Preencher(System.Collections.Generic.IEnumerable<LocacaoDto> result)
        {
            LimparTodasLocacoes();

            foreach (var locacao in result)
            {
                switch (locacao.SituacaoLocacao.Codigo)
                {
                    // A pattern case with a when guard; it matches exactly status code 1.
                    case var _ when locacao.SituacaoLocacao.Codigo == 1:
                        Reservado.Adicionar(new LocacaoReservadoViewModel(locacao));
                        break;
                    default:
                        Alugado.Adicionar(new LocacaoAlugadoViewModel(locacao));
                        break;
                }
            }

            Locacoes.AdicionarSemPosicionar(Reservado.Itens);
            Locacoes.AdicionarSemPosicionar(Alugado.Itens);

            _locacoes.Limpar();
            _locacoes.AdicionarSemPosicionar(Locacoes.Itens);

            // Active objects are sorted by description and each becomes one grouped scheduler row.
            // The label prefers the description carried by the first rental of that object, and
            // falls back to the object's own description. For example, an object "sala a" with no
            // rental gets the label "(SALA A)".
            var locacaos = _service.Canal<IObjetoModuleService, System.Collections.Generic.IEnumerable<ObjetoDto>>(x => x.ObterObjetosAtivosLocacao())
                                                                           .OrderBy(x => x.Descricao)
                                                                           .ToListEmptyWhenNull();

            foreach (var agrupado in locacaos)
            {
                var locacaoAgrupado = result.FirstOrDefault(y => y.ObjetoLocacao.Id.Equals(agrupado.Id));
                var descricaoLocacao = locacaoAgrupado.IsNull() ? agrupado.Descricao : locacaoAgrupado.ObjetoLocacao.Descricao.ToStringEmptyWhenNull();

                LocacoesAgrupados.Adicionar(LocacoesAgrupadasViewModel.Criar()
                                                                      .ComObjetoId(agrupado.Id)
                                                                      .ComDescricaoLocacao($"({descricaoLocacao.ToUpper()})"));
            }

        }

        /// <summary>
        /// Does not touch _locacoes; Preencher clears that list separately after refilling
        /// Locacoes.
        /// </summary>
        public void LimparTodasLocacoes()
        {
            Reservado?.Limpar();
            Alugado?.Limpar();
            Locacoes?.Limpar();
            LocacoesAgrupados?.Limpar();
        }

        /// <summary>
        /// The first total counts distinct objects, not rentals: three rentals spread over two
        /// objects show 2. The other counts are taken over the visible Locacoes, so an active
        /// status filter changes them.
        /// </summary>
        public string ToolTipTotais => $"Total de locações: {Locacoes.Itens.Select(x => x.ObjetoId).Distinct().Count()}\n" +
                                 $"Inicio de locação atrasada: {Locacoes.Itens.Count(x => x.InicioLocacaoAtrasada)} \n" +
                                 $"Devolução de locação atrasada: {Locacoes.Itens.Count(x => x.DevolucaoAtrasada)} \n" +
                                 $"Inicia locação hoje: {Locacoes.Itens.Count(x => x.IniciaLocacaoHoje)} \n" +
                                 $"Devolução hoje: {Locacoes.Itens.Count(x => x.DevolveHoje)}";

        public bool PodeVoltar()
        {
            return true;
        }

        /// <summary>
        /// Closing returns the left selector all the way back through its panel history.
        /// </summary>
        public void FecharMethod()
        {
            _seletorEsquerdo.VoltarTudo();
        }

        /// <summary>
        /// Builds one scheduler label per status, with the colour parsed from its Cor string. The
        /// status list drops codes 5 and 4 and moves to its last item. The filter handler is
        /// attached only after that positioning, so any event the positioning raises does not
        /// filter before data is loaded. Because this method is async void, failures from
        /// ProjetarLocacoes cannot be awaited or caught by the caller.
        /// </summary>
        public async void Load()
        {
            CorLocacoes = new AppointmentLabelCollection();
            CorLocacoes.Clear();
            foreach (var situacao in SituacoesLocacoes.Dados)
            {
                CorLocacoes.Add(CorLocacoes.CreateNewLabel(
                    situacao.Codigo,
                    situacao.Descricao,
                    string.Empty,
                    (Color)ColorConverter.ConvertFromString(situacao.Cor)));
            }

            SituacaoLocacoes = new Lista<SituacaoLocacao>();
            SituacaoLocacoes.Adicionar(SituacoesLocacoes.Dados);
            SituacaoLocacoes.Remover(SituacaoLocacoes.Itens.FirstOrDefault(x => x.Codigo.Equals(5)));
            SituacaoLocacoes.Remover(SituacaoLocacoes.Itens.FirstOrDefault(x => x.Codigo.Equals(4)));
            SituacaoLocacoes.PosicionarNoUltimo();
            SituacaoLocacoes.AlterouItemSelecionadoEvent += SituacaoLocacoesOnAlterouItemSelecionadoEvent;

            await ProjetarLocacoes();
            RaisePropertyChanged(() => ToolTipTotais);
        }

        /// <summary>
        /// Disposes the visible lists and labels and detaches the filter handler. SituacaoLocacoes
        /// is used without a null check, so this assumes Load has already run.
        /// </summary>
        public void UnLoad()
        {
            Locacoes?.Dispose();
            LocacoesAgrupados?.Dispose();
            CorLocacoes?.Dispose();
            SituacaoLocacoes.AlterouItemSelecionadoEvent -= SituacaoLocacoesOnAlterouItemSelecionadoEvent;
        }

        /// <summary>
        /// Editar and AlterouItemSelecionado take the SchedulerControl as their parameter;
        /// AlterarData takes the resize event arguments.
        /// </summary>
        public ICommand EditarCommand { get; set; }
        public ICommand AlterouItemSelecionadoCommand { get; set; }
        public ICommand AlterarDataCommand { get; set; }
        public ICommand FecharCommand { get; protected set; }
    }
}
