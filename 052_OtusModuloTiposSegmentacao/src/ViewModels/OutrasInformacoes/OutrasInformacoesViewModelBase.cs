/*
 * Shared base for date-filtered tabs of a segmentation type, while subclasses supply the query in
 * ExecutarPesquisa. ProjectedAsViewModel sets the range to the whole previous month.
 * PesquisarCommand runs the query only while the range is not inverted, and the results are
 * assigned to Itens on the main thread.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.TiposSegmentacao.ViewModels.OutrasInformacoes
{
	public abstract class OutrasInformacoesViewModelBase<TDto> : ViewModelBase<TipoSegmentacaoDto>
	{
		protected readonly IWService Service;

		public DateTime DataInicial
		{
			get { return GetProperty(() => DataInicial); }
			set { SetProperty(() => DataInicial, value); }
		}

		public DateTime DataFinal
		{
			get { return GetProperty(() => DataFinal); }
			set { SetProperty(() => DataFinal, value); }
		}

		public IEnumerable<TDto> Itens
		{
			get { return GetProperty(() => Itens); }
			set { SetProperty(() => Itens, value); }
		}

		public ICommand PesquisarCommand { get; set; }

		protected OutrasInformacoesViewModelBase(TipoSegmentacaoDto dto, IWService service) : base(dto)
		{
			Service = service;
            // The command's can-execute check is PodePesquisar, so an inverted range keeps the
            // search disabled; equal start and end dates are allowed.
            PesquisarCommand = new AsyncCommand(Pesquisar, PodePesquisar);
        }
		
		private bool PodePesquisar()
		{
			return DataInicial <= DataFinal;
		}
		
		private async Task Pesquisar()
		{
            LoaderProcessoService.MostrarLoader("Processando...");
			await ExecutarPesquisa()
					.ContinueWith((task) =>
					{
						// The loader is hidden in the continuation whether the query failed or
						// not. On failure the exception is shown and Itens keeps its previous
						// value.
						LoaderProcessoService.EsconderLoader();
						ThreadPrincipal.Executar(() =>
						{
							if(task.IsFaulted)
							{
								HelperException.ShowLastException(task.Exception);
								return;
							}
							Itens = task.Result;
                        });
					} );
		}

		protected abstract Task<IEnumerable<TDto>> ExecutarPesquisa();

        public override void ProjectedAsViewModel()
        {
            // Example: if the current month is January, AddMonths(-1) lands in December of the
            // prior year, so mes is 12, ano is the prior year and the range runs from the 1st to
            // the 31st.
            var dataAtual = DateTime.Now;
            dataAtual = dataAtual.AddMonths(-1);
            var mes = dataAtual.Month;
            dataAtual = DateTime.Now;
            dataAtual = dataAtual.AddMonths(-1);
            var ano = dataAtual.Year;
            DataInicial = new DateTime(ano, mes, 1);
            DataFinal = new DateTime(ano, mes, DateTime.DaysInMonth(ano, mes));
        }

        public string SubTituloRelatorio => $"Data inicial: {DataInicial:dd/MM/yyyy}  -  Data final: {DataFinal:dd/MM/yyyy}";
    }
}
