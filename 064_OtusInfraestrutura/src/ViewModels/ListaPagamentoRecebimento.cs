/*
 * Abstract list screen for payment or receipt installments that adds checkbox selection, totals,
 * reversal, settlement, receipts and replication on top of the base search list. Each time the
 * first page of results is filled, totals are requested from the service and the row remembered
 * before a refresh is selected again. The row is remembered in `_dtoSelecionado` by
 * `AtualizarLista` and consumed by `PosicionarItem`, so a refresh must go through `AtualizarLista`
 * for the cursor to return to the same installment. Checked rows (`ItensSelecionados`) are
 * separate from the current row (`Itens.Selecionado`) and feed the running sum, the receipt
 * actions and the callbacks of the screen that opened this list.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.ViewModels.Options;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Orders;
using MelriRa.Infrastructure.Crosscutting.Mvvm.States;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
// ReSharper disable RedundantArgumentDefaultValue

namespace Otus.Infraestrutura.ViewModels
{
    /// <summary>
    /// Subclasses supply the permission flags (`PodeEstornar`,
    /// `PodeVisualizarInformacoesGerenciais`, `PodeQuitar`) and the installments to settle;
    /// `TService` must offer add, update, totals and settlement operations for `TDto`.
    /// </summary>
    public abstract class ListaPagamentoRecebimento<TDto, TViewModel, TService, TModulo> :
        ListaPesquisaAvancadaPagarReceber<TDto, TViewModel, TService, TModulo>
        where TDto : PagamentoRecebimentoDto
        where TViewModel : ViewModelPagamentoRecebimentoBase<TDto>, IViewModelPrincipal, new()
        where TService : IReferenciaAdicionarService<TDto>, IReferenciaAtualizarService<TDto>, IPagamentoRecebimentoTotalService, IPagamentoRecebimentoQuitacaoService<TDto>
    {
        #region Fields

        /// <summary>
        /// Region view name that `Quitar` navigates to with the installments to settle.
        /// </summary>
        private readonly string _viewQuitarFicha;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        /// <summary>
        /// Person of the first row checked; cleared when no row is checked and on every
        /// repositioning.
        /// </summary>
        private string _idPessoaDoItemSelecionado;
        /// <summary>
        /// Row to reselect after the next refresh; set by `AtualizarLista`, then read and reset to
        /// default by `PosicionarItem`.
        /// </summary>
        private TDto _dtoSelecionado;
        /// <summary>
        /// Callback of a calling screen that receives the checked installments; while it is set and
        /// the list is in navigation state, any valid row can be checked.
        /// </summary>
        protected SelecaoNavigateParameterCallBack<IEnumerable<TDto>> _selecaoNavigateParameterCallBackLista;
        /// <summary>
        /// Second calling-screen callback, typed on the base installment DTO; it receives the
        /// checked rows, or the current row alone when none are checked.
        /// </summary>
        SelecaoNavigateParameterCallBack<IEnumerable<PagamentoRecebimentoDto>> _parcelaCommandParameter;
        /// <summary>
        /// Bank statement entry whose data `Adicionar` copies into a new installment; null means a
        /// plain add.
        /// </summary>
        private LancamentoExtratoDto _lancamentoExtratoDto;

        #endregion Fields

        #region Abstract Properties

        public abstract bool PodeEstornar { get; }

        public abstract bool PodeVisualizarInformacoesGerenciais { get; }

        #endregion Abstract Properties

        #region Contructors

        protected ListaPagamentoRecebimento(ISessao sessao, string viewAdicionarFicha, string viewAtualizarFicha, IWService service, IEntityAtivosFiltroPagarReceber<TDto, TService> ativos, IEntityInativosFiltroPagarReceber<TDto, TService> inativos, IEntityFiltroAvancadoPagarReceber<TDto, TService> filtroAvancado, string viewQuitarFicha, IImpressaoRelatorioService impressaoRelatorioService)
            : base(sessao, viewAdicionarFicha, viewAtualizarFicha, service, ativos, inativos, filtroAvancado)
        {
            _viewQuitarFicha = viewQuitarFicha;
            _impressaoRelatorioService = impressaoRelatorioService;

            // The handler runs after each new search fills page one, which keeps totals and
            // selection in step with every search; it is detached in `Dispose`.
            Itens.PreencheuPrimeiraPaginaEvent += OnPreencheuPrimeiraPaginaEvent;
            // Both selection commands share the same guard, so mouse and space bar obey the same
            // reversed or cancelled rule.
            SelecionarItemUtilizandoOMouseCommand = new DelegateCommand<object>(Selecionar, b => PodeSelecionarCheckBox);
            SelecionarItemUtilizandoBarraDeEspacoCommand = new DelegateCommand(SelecionarBarraEspaco, () => PodeSelecionarCheckBox);
            EstornarCommand = new DelegateCommand(Estornar, () => PodeEstornar);
            QuitarCommand = new DelegateCommand(Quitar, () => PodeQuitar);
            ImprimirReciboCommand = new DelegateCommand(ImprimirRecibo, PodeImprimirRecibo);
            ReplicarCommand = new DelegateCommand(Replicar, PodeAdicionar);
        }

        #endregion Contructors

        /// <summary>
        /// Totals must be fetched before repositioning because `PosicionarItem` clears the tracked
        /// person that `Selecionar` uses.
        /// </summary>
        private void OnPreencheuPrimeiraPaginaEvent(object sender, EventArgs eventArgs)
        {
            ObterTotais();
            PosicionarItem();
        }

        private void ObterTotais()
        {
            // Fire-and-forget request: `Total` is assigned in the continuation once the service
            // answers, while the lines below run at once without waiting for it.
            _service.Canal<TService, Task<TotalDto>>(async x => await x.ObterTotaisAsync(ObterObjetoPesquisaDto()))
                .ContinueWith(async x =>
                {
                    var a = await x;
                    Total = a;
                    return a;
                });

            // The checked-sum is local, so it updates immediately even while the server totals are
            // still pending.
            SomarTotaisParcelasSelecionadas();
            RaisePropertyChanged(() => TotaisVisivel);
        }

        public TotalDto Total
        {
            get { return GetProperty(() => Total); }
            set { SetProperty(() => Total, value); }
        }

        /// <summary>
        /// Builds the same filter the list is showing so the totals match the rows. Advanced search
        /// uses its own filter; otherwise the search text is sent with `Boleano` true when the
        /// current context is the active-items filter. Both ask for page 1 with size 30.
        /// </summary>
        private PesquisaDto ObterObjetoPesquisaDto()
        {
            if (((PesquisaAvancadaViewModel)Pesquisa).FocoNaBuscaAvancada)
            {
                return ((PesquisaAvancadaViewModel)Pesquisa).ContextoFiltroAvancado.ObterObjetoPesquisa(1, 30);
            }

            return new PesquisaDto
            {
                Informacao = new BoleanoTextoDto
                {
                    Texto = Pesquisa.Contexto.Informacao,
                    Boleano = Pesquisa.Contexto.Is<IEntityAtivos<TDto, TService>>()
                },
                Pagina = 1,
                Tamanho = 30
            };
        }

        /// <summary>
        /// Runs after page one is filled: if a row was remembered, the cursor moves to the row
        /// matching both `Ordem` and `Id`. The remembered DTO is then cleared, so a later page fill
        /// does not jump back.
        /// </summary>
        private void PosicionarItem()
        {
            _idPessoaDoItemSelecionado = string.Empty;
            if (_dtoSelecionado.IsNull())
            {
                return;
            }

            Itens.Posicionar(x => x.Dto.Ordem == _dtoSelecionado.Ordem && x.Dto.Id == _dtoSelecionado.Id);
            _dtoSelecionado = default(TDto);
        }

        public decimal TotalParcelasSelecionadas
        {
            get { return GetProperty(() => TotalParcelasSelecionadas); }
            set { SetProperty(() => TotalParcelasSelecionadas, value); }
        }

        private void SomarTotaisParcelasSelecionadas()
        {
            // Sums `ValorTotal` of the checked rows; for example 100.00 and 250.50 give 350.50,
            // and no checked rows give 0.
            TotalParcelasSelecionadas = ItensSelecionados.Sum(x => x.Dto.ValorTotal);
        }

        /// <summary>
        /// The command parameter must be a `TViewModel` or the cast throws. The first check records
        /// the row's person, and once every checkbox is clear the person is forgotten. The sum is
        /// then recomputed.
        /// </summary>
        private void Selecionar(object obj)
        {
            Itens.Selecionado = (TViewModel)obj;
            if (string.IsNullOrEmpty(_idPessoaDoItemSelecionado))
            {
                _idPessoaDoItemSelecionado = Itens.Selecionado.Pessoa.Id;
            }
            if (!Itens.Data.Any(x => x.Selecionado))
            {
                _idPessoaDoItemSelecionado = string.Empty;
            }
            SomarTotaisParcelasSelecionadas();
        }

        /// <summary>
        /// The getter also serves as `CanExecute`, so evaluating it has a side effect: a reversed
        /// or cancelled row is unchecked and refused. In selection mode (list callback set and
        /// `StateView&lt;Navegacao&gt;`) the situation is not checked at all.
        /// </summary>
        public bool PodeSelecionarCheckBox
        {
            get
            {
                if (Itens == null || !Itens.SelecionadoValido)
                {
                    return false;
                }

                if (_selecaoNavigateParameterCallBackLista.IsNotNull() && Estado.VerificarEstado() is StateView<Navegacao>)
                {
                    return true;
                }

                if (Itens.Selecionado.Situacao.IsNot<Estornada>() && Itens.Selecionado.Situacao.IsNot<Cancelada>())
                {
                    return Itens.SelecionadoValido;
                }
                
                Itens.Selecionado.Selecionado = false;
                return false;
            }
        }

        private void SelecionarBarraEspaco()
        {
            // Toggles the current row, then reuses `Selecionar` so the person tracking and the sum
            // stay consistent with mouse selection.
            Itens.Selecionado.Selecionado = !Itens.Selecionado.Selecionado;
            Selecionar(Itens.Selecionado);
        }

        private void Estornar()
        {
            // Any answer other than Yes leaves the installment untouched.
            if (DialogoFactory.MostrarDialogoSimNao("Confirmar estorno do lançamento selecionado?") != MessageBoxResult.Yes)
            {
                return;
            }

            try
            {
                // After the reversal call the list is searched again so the row shows its new
                // situation; `AtualizarLista` remembers the current row for repositioning.
                _service.Canal<TService>(x => x.EstornarAsync(Itens.ObterDtoItemSelecionado()));
                AtualizarLista();
            }
            catch (Exception e)
            {
                // The message is shown and the exception rethrown, unlike the other actions, which
                // only show it.
                DialogoFactory.MostrarDialogoConfirma(e.Message);
                throw;
            }
        }

        /// <summary>
        /// Requires a current row, since its DTO is read without a null check. It reruns whichever
        /// search panel is visible (animation state "PesquisaAvancada" means the advanced one) from
        /// page 1, which fires the first-page event and so `PosicionarItem`.
        /// </summary>
        public void AtualizarLista()
        {
            _dtoSelecionado = Itens.Selecionado.Dto;

            var pesquisaAvancada = (PesquisaAvancadaViewModel)Pesquisa;
            if (pesquisaAvancada.EstadoDaAnimacao == "PesquisaAvancada")
            {
                pesquisaAvancada.ContextoFiltroAvancado.PesquisarCommand.Execute(1);
                return;
            }

            pesquisaAvancada.Contexto.PesquisarCommand.Execute(1);
        }

        /// <summary>
        /// Refreshes the loaded rows in place without a new search. It collects the IDs on screen,
        /// returns early when there are none, fetches those records, keeps only `TDto` results and
        /// updates each row whose `Id` matches. Rows with no returned record keep their old data,
        /// and totals are then requested again. Errors are shown and swallowed.
        /// </summary>
        public void AtualizarDtosItensExistentes()
        {
            try
            {
                var dtosDaTela = Itens.Data.Select(x => x.Dto).ToListEmptyWhenNull();
                var ids = dtosDaTela.Select(d => d.Id).ToArray();

                if (!ids.Any())
                {
                    return;
                }

                var dtos = _service.Canal<TService, IEnumerable<PagamentoRecebimentoDto>>(service => service.ObterPorId(ids)).OfType<TDto>().ToList();
                foreach (var viewModel in Itens.Data)
                {
                    if (viewModel != null)
                    {
                        var dto = dtos.FirstOrDefault(d => d.Id.Equals(viewModel.Dto.Id));
                        if (dto != null)
                        {
                            viewModel.UpdateModel(dto);
                        }
                    }
                }

                ObterTotais();
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
        }
        /// <summary>
        /// Visibility of the reversal button follows the same abstract permission that guards
        /// `EstornarCommand`.
        /// </summary>
        public bool EstornarVisivel { get { return PodeEstornar; } }

        /// <summary>
        /// Totals are shown only to users allowed to see management information.
        /// </summary>
        public bool TotaisVisivel { get { return PodeVisualizarInformacoesGerenciais; } }
        #region Quitar

        /// <summary>
        /// The subclass decides which installments to settle; they are passed under the "Parcelas"
        /// key and the navigation result is ignored.
        /// </summary>
        private void Quitar()
        {
            try
            {
                var parcelas = ObterPagamentosRecebimentosParaQuitar();

                Navegar(_viewQuitarFicha, navigationResult => { }, new NavigationParameters
                {
                    {"Parcelas", parcelas}
                });
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
        }

        public abstract bool PodeQuitar { get; }

        #endregion Quitar

        #region Recibo

        /// <summary>
        /// Dialog answers map as follows: Yes prints, No sends by e-mail, OK shares on WhatsApp.
        /// Any other answer does nothing. Every branch uses only the checked rows.
        /// </summary>
        private void ImprimirRecibo()
        {
            var resultado = DialogoFactory.MostrarDialogoImprimirEnviarEmail("Qual operação deseja realizar com o recibo?");

            switch (resultado)
            {
                case MessageBoxResult.Yes:
                    // Printing is dispatched through `ThreadPrincipal.Executar`, while the e-mail
                    // and WhatsApp paths call the service directly.
                    ThreadPrincipal.Executar(() => _impressaoRelatorioService.ImprimirRecibo(ItensSelecionados.Select(x => x.Dto).ToListEmptyWhenNull()));
                    break;

                case MessageBoxResult.No:
                    _impressaoRelatorioService.EnviarRecibo(new QuitadoDto
                    {
                        Parcelas = ItensSelecionados.Select(x => x.Dto).ToListEmptyWhenNull(),
                        SaldoDevedor = ObterSaldoDevedor()
                    });
                    break;
                case MessageBoxResult.OK:
                    _impressaoRelatorioService.CompartilharReciboWhatsApp(new QuitadoDto
                    {
                        Parcelas = ItensSelecionados.Select(x => x.Dto).ToListEmptyWhenNull(),
                        SaldoDevedor = ObterSaldoDevedor()
                    });
                    break;
            }
        }

        /// <summary>
        /// Returns 0 unless the financial setting asks for the outstanding balance on receipts.
        /// Otherwise it queries the receivables module service for the person of the first checked
        /// row. That row must exist, which `PodeImprimirRecibo` requires before the receipt command
        /// is enabled.
        /// </summary>
        public decimal ObterSaldoDevedor()
        {
            decimal saldoDevedor = default(decimal);
            if(ConfiguracaoDto.Financeiro.ImprimirSaldoDevedorRecibo.Valor)
                saldoDevedor = _service.Canal<IRecebimentoModuleService, decimal>(service => service.ObterSaldoDevedor(ItensSelecionados.Select(x => x.Dto).FirstOrDefault().Pessoa.Id));
            return saldoDevedor;
        }

        /// <summary>
        /// Enabled only when at least one row is checked and every checked row is `Quitada`; for
        /// example two settled rows and one pending row give false.
        /// </summary>
        private bool PodeImprimirRecibo()
        {
            if (Itens == null)
            {
                return false;
            }

            if (ItensSelecionados.Any())
            {
                return ItensSelecionados.All(a => a.Situacao.Is<Quitada>());
            }

            return false;
        }

        #endregion Recibo

        #region Replicar

        /// <summary>
        /// Opens "ReplicarFichaView" with the current row's DTO under the "Parcela" key; errors are
        /// shown, not rethrown.
        /// </summary>
        private void Replicar()
        {
            try
            {
                Navegar("ReplicarFichaView", navigationResult => { }, new NavigationParameters
				{
				    {"Parcela", Itens.ObterDtoItemSelecionado()}
				});
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
        }

        #endregion Replicar

        /// <summary>
        /// Implemented by each subclass; `Quitar` passes its result as the "Parcelas" navigation
        /// parameter.
        /// </summary>
        protected abstract IEnumerable<PagamentoRecebimentoDto> ObterPagamentosRecebimentosParaQuitar();

        /// <summary>
        /// Returns checked rows (the `Selecionado` flag), not the cursor row; yields null when
        /// `Itens` is null, otherwise a list that may be empty.
        /// </summary>
        public IEnumerable<ViewModelPagamentoRecebimentoBase<TDto>> ItensSelecionados
        {
            get
            {
                return Itens?.Data.Where(a => a.Selecionado).ToListEmptyWhenNull();
            }
        }

        /// <summary>
        /// After the base handling, both calling-screen callbacks are answered. The list callback
        /// gets the checked DTOs, possibly none; the installment callback falls back to the current
        /// row alone when nothing is checked.
        /// </summary>
        protected override void ProcessarParametroRetornadoCustom(TDto dto)
        {
            base.ProcessarParametroRetornadoCustom(dto);

            _selecaoNavigateParameterCallBackLista?.CallBack(Itens.Data.Where(x => x.Selecionado).Select(x => x.Dto));

            _parcelaCommandParameter?.CallBack(!Itens.Data.Any(x => x.Selecionado) ? (IEnumerable<PagamentoRecebimentoDto>)new List<PagamentoRecebimentoDto> { Itens.Selecionado.Dto } : Itens.Data.Where(x => x.Selecionado).Select(x => x.Dto));
        }

        /// <summary>
        /// Editing needs the update permission for `TModulo`, a valid current row and a situation
        /// of `Pendente` or `Atrasada`; for example a `Quitada` or `Estornada` row returns false.
        /// </summary>
        public override bool PodeEditar()
        {
            var situacao = Itens?.Selecionado?.Situacao;
            return Sessao.VerificarPermissao<TModulo, Atualizar>() && Itens != null && Itens.SelecionadoValido &&
                   situacao != null &&
                   (situacao.Is<Pendente>() || situacao.Is<Atrasada>());
        }

        protected override void SelecionadoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            base.SelecionadoOnPropertyChanged(sender, propertyChangedEventArgs);
            // Only a change of the row's `Selecionado` property refreshes `EstornarVisivel`; other
            // property changes stop after the base handling.
            if (!propertyChangedEventArgs.PropertyName.Equals("Selecionado"))
            {
                return;
            }

            RaisePropertyChanged(() => EstornarVisivel);
        }

        /// <summary>
        /// An empty value leaves the search as it is; otherwise the text goes into the first search
        /// option and a search runs from page 1.
        /// </summary>
        private void ProcessarParametroInformacaoPesquisa(string informacaoPesquisa)
        {
            if (string.IsNullOrEmpty(informacaoPesquisa))
            {
                return;
            }

            Pesquisa.Opcoes.First().Informacao = HelperString.ToStringEmptyWhenNull(informacaoPesquisa);
            Pesquisa.Contexto.PesquisarCommand.Execute(1);
        }

        /// <summary>
        /// Only stored here; it changes the behaviour of the next `Adicionar`.
        /// </summary>
        private void ProcessarParametroLancamentoExtrato(LancamentoExtratoDto lancamentoExtratoDto)
        {
            _lancamentoExtratoDto = lancamentoExtratoDto;
        }

        /// <summary>
        /// Two overloads separate the callbacks by element type: this one feeds the
        /// fallback-to-current-row path, the `TDto` one feeds selection mode.
        /// </summary>
        private void ProcessarParametroInformadoListaCustomCallBack(SelecaoNavigateParameterCallBack<IEnumerable<PagamentoRecebimentoDto>> selecaoNavigateParameterCallBack)
        {
            _parcelaCommandParameter = selecaoNavigateParameterCallBack;
        }

        private void ProcessarParametroInformadoListaCustomCallBack(SelecaoNavigateParameterCallBack<IEnumerable<TDto>> selecaoNavigateParameterCallBack)
        {
            _selecaoNavigateParameterCallBackLista = selecaoNavigateParameterCallBack;
        }

        /// <summary>
        /// A null result means nothing was settled, so no refresh is made; otherwise
        /// `AtualizarLista` needs a current row.
        /// </summary>
        private void ExecutarPesquisaAposQuitacao(IEnumerable<PagamentoRecebimentoDto> parcelasQuitadas)
        {
            if (parcelasQuitadas.IsNull())
            {
                return;
            }

            AtualizarLista();
        }

        /// <summary>
        /// Totals change after an add or update, so they are requested again unless nothing was
        /// saved.
        /// </summary>
        private void ExecutarAposInclusaoAtualizacao(TDto dto)
        {
            if (dto.IsNull())
            {
                return;
            }

            ObterTotais();
        }

        /// <summary>
        /// With a statement entry, a fresh DTO from the service is filled from it before the add
        /// view opens. The account is the one in `dto.Contas` whose `Id` equals `ContaReferencia`,
        /// or null if none matches. `TViewModel` is built through a constructor taking the DTO and
        /// passed under its type name; a failure there is caught and shown.
        /// </summary>
        protected override async void Adicionar()
        {
            if (_lancamentoExtratoDto.IsNotNull())
            {
                try
                {
                    var dto = await _service.Canal<TService, Task<TDto>>(service => service.ObterDtoAsync());

                    dto.Documento = _lancamentoExtratoDto.Documento;
                    dto.Conta = dto.Contas.FirstOrDefault(x => x.Id.Equals(_lancamentoExtratoDto.ContaReferencia));
                    dto.DataVencimento = _lancamentoExtratoDto.DataVencimento;
                    dto.Descricao = _lancamentoExtratoDto.Descricao;
                    dto.Valor = _lancamentoExtratoDto.Valor;

                    Navegar(ViewAdicionarFicha, navigationResult =>
                    {
                        if (navigationResult.Result == true)
                        {
                            // The list switches to addition state only when the navigation reports
                            // success.
                            Itens.Estado.AlterarAdicao();
                        }
                    },
                    new NavigationParameters { { typeof(TViewModel).Name, Activator.CreateInstance(typeof(TViewModel), dto) as IViewModelPrincipal } });
                }
                catch (Exception e)
                {
                    DialogoFactory.MostrarDialogoConfirma(e.Message);
                }
            }
            else
            {
                base.Adicionar();
            }
        }

        #region Commands

        public ICommand SelecionarItemUtilizandoOMouseCommand { get; set; }

        public ICommand SelecionarItemUtilizandoBarraDeEspacoCommand { get; set; }

        public ICommand EstornarCommand { get; set; }

        public ICommand QuitarCommand { get; set; }

        public ICommand ImprimirReciboCommand { get; set; }

        public ICommand ReplicarCommand { get; set; }

        #endregion Commands

        /// <summary>
        /// Detaching the first-page handler keeps the list from calling back into this object after
        /// disposal; commands and the list callback are released before the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            Itens.PreencheuPrimeiraPaginaEvent -= OnPreencheuPrimeiraPaginaEvent;
            EstornarCommand = null;
            QuitarCommand = null;
            ImprimirReciboCommand = null;
            SelecionarItemUtilizandoOMouseCommand = null;
            SelecionarItemUtilizandoBarraDeEspacoCommand = null;
            ReplicarCommand = null;
            _selecaoNavigateParameterCallBackLista = null;
            base.Dispose();
        }
    }
}
