/*
 * Runs a date-ranged search for products with no recent sales and holds the rows for a printable
 * grid. The command asks for confirmation and shows a loader. It then runs the injected search
 * delegate on a new thread with the current dates. Rows arrive through SetarProdutos, which
 * replaces the list's contents. ProjectedAsViewModel sets the default range, and the report
 * subtitle is built from the same two dates.
 */
namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
	using DevExpress.Mvvm;
	using MelriRa.Infrastructure.Crosscutting.Helper;
	using MelriRa.Infrastructure.Crosscutting.Mvvm;
	using MelriRa.Infrastructure.Crosscutting.ViewModel;
	using Otus.Infraestrutura.Interfaces;
	using Otus.Infraestrutura.Models;
	using Otus.Infraestrutura.ViewModels;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;
	using System.Windows.Input;

	public class UltimaVendaProdutoViewModel : ViewModelDtoBase<IEnumerable<MelriRa.Application.Main.Dto.Cadastros.RelacionamentoCliente.UltimaVendaProdutoDto>>, IViewModelImprimirGrid, IViewModelImprimir
	{
		/// <summary>
		/// The search delegate comes from the owner; this class only passes it the date range and
		/// never reads a result from it.
		/// </summary>
		private readonly Action<DateTime, DateTime> _pesquisar;

		#region Constructores
		/// <summary>
		/// This constructor leaves _pesquisar, Itens and the command unassigned and does not pass
		/// an empty sequence to the base.
		/// </summary>
		public UltimaVendaProdutoViewModel()
		{
		}

		public UltimaVendaProdutoViewModel(Action<DateTime, DateTime> pesquisar)
			: base(Enumerable.Empty<MelriRa.Application.Main.Dto.Cadastros.RelacionamentoCliente.UltimaVendaProdutoDto>())
		{
			_pesquisar = pesquisar;
			Itens = new Lista<MelriRa.Application.Main.Dto.Cadastros.RelacionamentoCliente.UltimaVendaProdutoDto>();

			// The command can run only while RelacionamentoClienteFormulario.Carregando is false.
			PesquisarUltimaVendaProdutosCommand = new DelegateCommand(PesquisarUltimaVendaProdutos, () => !RelacionamentoClienteFormulario.Carregando);
		}
		#endregion

		#region Propriedades
		public DateTime DataInicial
		{
			get { return GetProperty<DateTime>(() => DataInicial); }
			set { SetProperty(() => DataInicial, value); }
		}

		public DateTime DataFinal
		{
			get { return GetProperty<DateTime>(() => DataFinal); }
			set { SetProperty(() => DataFinal, value); }
		}

		public Lista<MelriRa.Application.Main.Dto.Cadastros.RelacionamentoCliente.UltimaVendaProdutoDto> Itens
		{
			get { return GetProperty<Lista<MelriRa.Application.Main.Dto.Cadastros.RelacionamentoCliente.UltimaVendaProdutoDto>>(() => Itens); }
			set { SetProperty(() => Itens, value); }
		}
		#endregion

		#region Metodos
		private void PesquisarUltimaVendaProdutos()
		{
			// Any answer other than Yes ends the method before the loader is shown or a thread is
			// started.
			if (DialogoFactory.MostrarDialogoSimNao("Este processo pode durar alguns minutos, deseja continuar?") != System.Windows.MessageBoxResult.Yes)
				return;

			LoaderProcessoService.MostrarLoader("Processando...");

			new Thread(() =>
			{
				try
				{
					// The dates are read on the background thread at the moment this runs, not
					// when the command was invoked.
					_pesquisar(DataInicial, DataFinal);
				}
				catch (Exception e)
				{
					// Exceptions are caught here because an unhandled exception on a raw Thread
					// would end the process; they are shown through ThreadPrincipal.Executar.
					ThreadPrincipal.Executar(() => HelperException.ShowLastException(e));
				}
				finally
				{
					// The finally block hides the loader whether the search succeeds or throws.
					ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
				}
			}).Start();
		}

		public void SetarProdutos(IEnumerable<MelriRa.Application.Main.Dto.Cadastros.RelacionamentoCliente.UltimaVendaProdutoDto> produtos)
		{
			ThreadPrincipal.Executar(() =>
			{
				// Clearing first makes each search replace the grid rows instead of adding to
				// them.
				Itens.Limpar();
				Itens.Adicionar(produtos);
			});
		}

		public override void ProjectedAsViewModel()
		{
			// The default range runs from the same day one month earlier up to today, with both
			// dates taken at midnight.
			DataInicial = DateTime.Today.AddMonths(-1);
			DataFinal = DateTime.Today;
		}
		#endregion

		#region Comandos
		public ICommand PesquisarUltimaVendaProdutosCommand { get; set; }
		#endregion

		#region Impressao

		public string Titulo
		{
			get { return "Período sem vendas"; }
		}

		public string SubTitulo
		{
			get { return string.Empty; }
		}

		public string TagProperty
		{
			get { return "UltimaVendaGridControl"; }
		}

		public string TituloRelatorio
		{
			get { return "Período sem vendas"; }
		}

		public string SubTituloRelatorio
		{
			// Both dates use the dd/MM/yyyy format, giving "De: <start> até <end>" with the
			// current DataInicial and DataFinal.
			get { return "De: " + string.Format("{0:dd/MM/yyyy}", DataInicial) + " até " + string.Format("{0:dd/MM/yyyy}", DataFinal); }
		}

		public bool Retrato { get { return false; } }

		#endregion
	}
}
