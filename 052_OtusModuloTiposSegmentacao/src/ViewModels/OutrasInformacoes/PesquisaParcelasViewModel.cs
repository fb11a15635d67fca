/*
 * Base for tabs that search a segmentation type's installments by due-date range and send the
 * selected ones to a settle screen. The view reports its selection through
 * ItensSelecionadosCommand, and both PodeQuitar and Quitar read that selection. Quitar fetches the
 * full records by id, keeps them in _parcelasParaQuitar and calls the navigation callback.
 * Afterwards, AtualizarLista re-runs the search only if Quitar left records pending, then clears
 * them. Subclasses supply the service type, the target view name and the permission check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.XtraPrinting.Native;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TiposSegmentacao.ViewModels.OutrasInformacoes
{
	public abstract class PesquisaParcelasViewModel<TService, TDto> : ViewModelBase<TipoSegmentacaoDto>
		where TService : IPagamentoRecebimentoQuitacaoService<TDto>
	{
		private readonly IWService _service;
		private readonly Action<string, IEnumerable<PagamentoRecebimentoDto>> _navegarFichaQuitar;
		/// <summary>
		/// Last selection reported by the view; it stays null until ItensSelecionadosCommand first
		/// runs.
		/// </summary>
		private ICollection _itensSelecionados;
		/// <summary>
		/// Records sent to the settle screen by the last Quitar. AtualizarLista treats a non-empty
		/// value as the sign that a refresh is due.
		/// </summary>
		private IEnumerable<PagamentoRecebimentoDto> _parcelasParaQuitar;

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

		public ICommand PesquisarCommand { get; set; }
		
		public ICommand QuitarCommand { get; set; }

		public ICommand ItensSelecionadosCommand { get; set; }

		protected PesquisaParcelasViewModel(TipoSegmentacaoDto dto, IWService service, Action<string, IEnumerable<PagamentoRecebimentoDto>> navegarFichaQuitar) : base(dto)
		{
			_service = service;
			_navegarFichaQuitar = navegarFichaQuitar;
            PesquisarCommand = new AsyncCommand(Pesquisar, PodePesquisar);
			QuitarCommand = new DelegateCommand(Quitar, PodeQuitar);
			ItensSelecionadosCommand = new DelegateCommand<object>( ObterItensSelecionados );
        }

		private void ObterItensSelecionados( object obj )
		{
			// The command parameter is cast directly, so the view must pass an ICollection or
			// null.
			_itensSelecionados = (ICollection) obj;
        }

		private void Quitar()
		{
			// This is a synchronous service call, so the settle screen opens only after the
			// records are loaded by id. Selected items that are not HistoricoParcelaDto are
			// ignored.
			_parcelasParaQuitar = _service.Canal<TService, IEnumerable<PagamentoRecebimentoDto>>(service =>
			{
				var parcelas = _itensSelecionados.OfType<HistoricoParcelaDto>();
				return service.ObterPorId(parcelas.Select(x => x.Id).ToArray());
			});
			_navegarFichaQuitar(ViewFichaQuitar, _parcelasParaQuitar);
		}
		
		protected abstract string ViewFichaQuitar { get; }
		protected abstract bool PermissaoQuitar { get; }
		
		private bool PodeQuitar()
		{
			if(PermissaoQuitar && _itensSelecionados.IsNotNull() && _itensSelecionados.Count > 0)
			{
				// Only HistoricoParcelaDto items are checked, and each must be Pendente or
				// Atrasada. If no selected item is of that type, All returns true for the empty
				// sequence.
				return _itensSelecionados.OfType<HistoricoParcelaDto>().All(x => x.Situacao.Equals("Pendente") || x.Situacao.Equals("Atrasada"));
			}
			return false;
		}

		private bool PodePesquisar()
		{
			return DataVencimentoInicial <= DataVencimentoFinal;
		}
        
        private async Task Pesquisar()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            await _service.Canal<TService, Task<IEnumerable<HistoricoParcelaDto>>>(t => t.ObterHistoricosParcelaTipoSegmentacaoPorPeriodo(Model.Id, DataVencimentoInicial, DataVencimentoFinal))
                .ContinueWith(u =>
                {
                    LoaderProcessoService.EsconderLoader();
                    ThreadPrincipal.Executar(() =>
                    {
                        if (u.IsFaulted)
                        {
                            HelperException.ShowLastException(u.Exception);
                            return;
                        }
                        Itens = u.Result;
                    });
                });
        }

        public async void AtualizarLista(IEnumerable<PagamentoRecebimentoDto> parcelas)
        {
            // There is nothing to refresh unless a Quitar has run since the last refresh and the
            // caller reports settled parcels.
            if (!_parcelasParaQuitar.ToListEmptyWhenNull().Any() || !parcelas.ToListEmptyWhenNull().Any())
            {
                return;
            }
            await Pesquisar();
            // Cleared after the search, so a later call without a new Quitar returns early.
            _parcelasParaQuitar = Enumerable.Empty<PagamentoRecebimentoDto>();
		}

		public override void ProjectedAsViewModel()
        {
            // Same previous-month default as the date-range base. For a current month of March,
            // the range is 1 to 28 or 29 February depending on the year.
            var dataAtual = DateTime.Now;
            dataAtual = dataAtual.AddMonths(-1);
            var mes = dataAtual.Month;
            dataAtual = DateTime.Now;
            dataAtual = dataAtual.AddMonths(-1);
            var ano = dataAtual.Year;
            DataVencimentoInicial = new DateTime(ano, mes, 1);
            DataVencimentoFinal = new DateTime(ano, mes, DateTime.DaysInMonth(ano, mes));
        }

        public string SubTituloRelatorio => $"Data inicial: {DataVencimentoInicial:dd/MM/yyyy}  -  Data final: {DataVencimentoFinal:dd/MM/yyyy}";
    }
}
