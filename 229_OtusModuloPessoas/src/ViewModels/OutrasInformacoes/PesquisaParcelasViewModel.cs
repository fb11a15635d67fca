/*
 * Abstract view model that lists a person's installment history for a due-date range and acts on
 * the rows the view has selected. Pesquisar shows a loader, calls the service through
 * _service.Canal, and its continuation hides the loader and sets Itens on the main thread. The
 * view reports its selection through ItensSelecionadosCommand, and that selection drives
 * TotalSelecionados and the can-execute checks of the quit and movement commands. Quitar turns the
 * selected rows into payment DTOs and passes them to the navigation callback, keeping them so
 * AtualizarLista can search again once they return. Subclasses supply the view name and the
 * permission flags.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Otus.Modulo.Pessoas.ViewModels.OutrasInformacoes
{
    public abstract class PesquisaParcelasViewModel<TService, TDto> : ViewModelBase<MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto>
        where TService : IPagamentoRecebimentoQuitacaoService<TDto>
    {
        private readonly IWService _service;
        private readonly Action<string, IEnumerable<PagamentoRecebimentoDto>> _navegarFichaQuitar;
        /// <summary>
        /// Set only by ObterItensSelecionados and null until the view first sends a selection; both
        /// can-execute checks return false while it is null or empty.
        /// </summary>
        private ICollection _itensSelecionados;
        /// <summary>
        /// Holds the last batch sent to the quit view; AtualizarLista refreshes only while this is
        /// non-empty, then empties it so a repeated call does nothing.
        /// </summary>
        private IEnumerable<PagamentoRecebimentoDto> _parcelasParaQuitar;
        private readonly NavigationBase _navigation;

        protected abstract string ViewFichaQuitar { get; }
        protected abstract bool PermissaoQuitar { get; }

        protected abstract string ViewFichaMovimentacao { get; }
        protected abstract bool PermissaoNavegarMovimentacao { get; }

        protected PesquisaParcelasViewModel(MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto dto, IWService service, Action<string, IEnumerable<PagamentoRecebimentoDto>> navegarFichaQuitar, NavigationBase navigation) : base(dto)
        {
            _service = service;
            _navigation = navigation;
            _navegarFichaQuitar = navegarFichaQuitar;

            PesquisarCommand = new AsyncCommand(Pesquisar, PodePesquisar);
            QuitarCommand = new DelegateCommand(Quitar, PodeQuitar);
            NavegarMovimentacaoCommand = new DelegateCommand(NavegarMovimentacao, PodeNavegarMovimentacao);

            ItensSelecionadosCommand = new DelegateCommand<object>(ObterItensSelecionados);
        }

        private void ObterItensSelecionados(object obj)
        {
            // A direct cast, so a parameter that is not an ICollection throws here, while null is
            // stored as-is.
            _itensSelecionados = (ICollection)obj;
            // TotalSelecionados has no setter, so its change must be raised here each time the
            // selection changes.
            RaisePropertyChanged(() => TotalSelecionados);
        }

        public decimal TotalSelecionados
        {
            get
            {
                if (_itensSelecionados == null)
                {
                    return 0;
                }

                // Items that are not HistoricoParcelaDto are skipped; e.g. selected rows worth
                // 10.50 and 4.50 give 15.00.
                return _itensSelecionados.OfType<HistoricoParcelaDto>().Sum(x => x.ValorTotal);
            }
        }

        private void Quitar()
        {
            // Blocks until the service returns payment DTOs for the selected ids, and only then
            // opens the quit view with them.
            _parcelasParaQuitar = _service.Canal<TService, IEnumerable<PagamentoRecebimentoDto>>(ObterParcelasParaQuitar);
            _navegarFichaQuitar(ViewFichaQuitar, _parcelasParaQuitar);
        }

        private bool PodeQuitar()
        {
            if (!PermissaoQuitar)
                return false;

            if (!_itensSelecionados.IsNotNull())
                return false;

            if (_itensSelecionados.Count <= 0)
                return false;

            // Quitting is allowed only when every selected installment is "Pendente" or
            // "Atrasada"; one row in any other state disables the command.
            return _itensSelecionados.OfType<HistoricoParcelaDto>().All(x => x.Situacao.Equals("Pendente") || x.Situacao.Equals("Atrasada"));
        }

        private void NavegarMovimentacao()
        {
            var selecaoCommand = new SelecaoCommandParameter<MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoDto>("MovimentacaoSaidaListaView", movimentacao => { }, isVoltarView: true);
            // The references are joined with "|", e.g. rows referencing 10 and 12 give "10|12",
            // and the result is sent as the Identificador parameter of the movement list view.
            selecaoCommand.AdicionarParametro("Identificador", string.Join("|", _itensSelecionados.OfType<HistoricoParcelaDto>().Select(x => x.MovimentacaoReferencia)));

            _navigation.Navegar(selecaoCommand.View, result => {
                _navigation.Resolucao?.Reset();
            }, selecaoCommand.Parametros);
        }

        private bool PodeNavegarMovimentacao()
        {
            if (!PermissaoNavegarMovimentacao)
                return false;

            if (!_itensSelecionados.IsNotNull())
                return false;

            if (_itensSelecionados.Count <= 0)
                return false;

            // At least one selected row must carry a movement reference for this command to be
            // enabled.
            return _itensSelecionados.OfType<HistoricoParcelaDto>().Any(x => !x.MovimentacaoReferencia.IsNullOrEmpty());
        }

        /// <summary>
        /// Equal dates are accepted; only a start date later than the end date disables the search.
        /// </summary>
        private bool PodePesquisar() => (DataVencimentoInicial <= DataVencimentoFinal);

        private async Task Pesquisar()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            // The await is on the continuation, so a faulted service task is handled in
            // AoObterHistoricosParcela instead of being thrown here.
            await _service.Canal<TService, Task<IEnumerable<HistoricoParcelaDto>>>(ObterHistoricosParcela)
                .ContinueWith(AoObterHistoricosParcela);
        }

        /// <summary>
        /// Searches again only when parcels come back and this instance has itself sent parcels to
        /// the quit view; otherwise it returns without searching.
        /// </summary>
        public async void AtualizarLista(IEnumerable<PagamentoRecebimentoDto> parcelas)
        {
            if (!parcelas.ToListEmptyWhenNull().Any() || !_parcelasParaQuitar.ToListEmptyWhenNull().Any())
                return;

            await Pesquisar();
            _parcelasParaQuitar = Enumerable.Empty<PagamentoRecebimentoDto>();
        }

        public DateTime DataVencimentoInicial
        {
            get { return GetProperty(() => DataVencimentoInicial); }
            set { SetProperty(() => DataVencimentoInicial, value); }
        }

        public DateTime DataVencimentoFinal
        {
            get { return GetProperty(() => DataVencimentoFinal); }
            set { SetProperty(() => DataVencimentoFinal, value); }
        }

        public IEnumerable<HistoricoParcelaDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }


        /// <summary>
        /// Defaults the range to the whole previous month; e.g. in January, AddMonths(-1) gives
        /// December of the prior year, so the range runs from December 1 to December 31.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            int mes, ano;
            ano = DateTime.Now.AddMonths(-1).Year;
            mes = DateTime.Now.AddMonths(-1).Month;
            //dividas do mês anterior
            DataVencimentoInicial = new DateTime(ano, mes, 1);
            DataVencimentoFinal = new DateTime(ano, mes, DateTime.DaysInMonth(ano, mes));
        }

        public string SubTituloRelatorio => $"Data inicial: {DataVencimentoInicial:dd/MM/yyyy}  -  Data final: {DataVencimentoFinal:dd/MM/yyyy}";

        #region Comandos

        public ICommand PesquisarCommand { get; set; }
        public ICommand QuitarCommand { get; set; }
        public ICommand NavegarMovimentacaoCommand { get; set; }
        public ICommand ItensSelecionadosCommand { get; set; }
        #endregion

        #region Metodos Privados

        private IEnumerable<PagamentoRecebimentoDto> ObterParcelasParaQuitar(TService service)
        {
            var itens = _itensSelecionados.OfType<HistoricoParcelaDto>();
            // Only the ids of the selected rows are sent; the service returns the full payment
            // records for them.
            return service.ObterPorId(itens.Select(x => x.Id).ToArray());
        }

        /// <summary>
        /// Model is the PessoaDto given to the constructor, so the search is limited to that person
        /// and the current date range.
        /// </summary>
        private Task<IEnumerable<HistoricoParcelaDto>> ObterHistoricosParcela(TService service) => service.ObterHistoricosParcelaPessoaPorPeriodo(Model.Id, DataVencimentoInicial, DataVencimentoFinal);

        private void AoObterHistoricosParcela(Task<IEnumerable<HistoricoParcelaDto>> task)
        {
            LoaderProcessoService.EsconderLoader();
            // The loader is hidden first whatever the outcome; Itens is then set through
            // ThreadPrincipal.Executar so the bound list updates on the main thread.
            ThreadPrincipal.Executar(() =>
            {
                if (task.IsFaulted)
                {
                    // On failure the exception is shown and the previous Itens stay as they were.
                    HelperException.ShowLastException(task.Exception);
                    return;
                }

                Itens = task.Result;
            });
        }

        #endregion Metodos Privados
    }
}
