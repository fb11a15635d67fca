/*
 * Turns customer query results into small label and value lists for three charts: the top
 * defaulters, customers by gender and customers by type. Each Setar method runs through
 * ThreadPrincipal.Executar and replaces its chart lists with new ones instead of appending to
 * them. It then sets a matching Visivel flag from whether the new list has items. Each print
 * command sends the chart object it receives to the chart printing service, together with that
 * chart's fixed tag and title.
 */
namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
	using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
	using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
	using MelriRa.Infrastructure.Crosscutting.Helper;
	using MelriRa.Infrastructure.Crosscutting.Mvvm;
	using MelriRa.Infrastructure.Crosscutting.ViewModel;
	using Otus.Infraestrutura.Models;
	using Otus.Infraestrutura.ViewModels;
	using Prism.Commands;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Input;

	public class GraficosClientesViewModel : ViewModelDtoBase<IEnumerable<PessoaDto>>
	{
		#region Construtores
		public GraficosClientesViewModel()
			: base(Enumerable.Empty<PessoaDto>())
		{
			// Each command receives the chart object from the view as its parameter and forwards
			// it to ImprimirGrafico unchanged.
			ImprimirClientesInadimplentesCommand = new DelegateCommand<object>(ImprimirClientesInadimplentes);
			ImprimirTotalGeneroCommand = new DelegateCommand<object>(ImprimirTotalGenero);
			ImprimirClientesFisicosJuridicosCommand = new DelegateCommand<object>(ImprimirClientesFisicosJuridicos);
		}
		#endregion

		#region Propriedades
		public Lista<DescricaoValor> TotalGenero
		{
			get { return GetProperty<Lista<DescricaoValor>>(() => TotalGenero); }
			set { SetProperty(() => TotalGenero, value); }
		}

		public Lista<DescricaoValor> ClientesInadimplentes
		{
			get { return GetProperty<Lista<DescricaoValor>>(() => ClientesInadimplentes); }
			set { SetProperty(() => ClientesInadimplentes, value); }
		}

		public Lista<DescricaoValor> ClientesFisicosJuridicos
		{
			get { return GetProperty<Lista<DescricaoValor>>(() => ClientesFisicosJuridicos); }
			set { SetProperty(() => ClientesFisicosJuridicos, value); }
		}

		#region Clientes Inadimplentes
		public string TagClientesInadimplentes
		{
			get { return "TagClientesInadimplentes"; }
		}

		public string TituloClientesInadimplentes
		{
			get { return "5 Clientes com maior valor em atraso"; }
		}

		private void ImprimirClientesInadimplentes(object obj)
		{
			DadosSistema.GetImpressaoGraficoService().ImprimirGrafico(obj, TagClientesInadimplentes, TituloClientesInadimplentes);
		}

		public bool ImprimirClientesInadimplentesVisivel
		{
			get { return GetProperty<bool>(() => ImprimirClientesInadimplentesVisivel); }
			set { SetProperty(() => ImprimirClientesInadimplentesVisivel, value); }
		}
		#endregion

		#region Total Genero
		public string TagTotalGenero
		{
			get { return "TagTotalGenero"; }
		}

		public string TituloTotalGenero
		{
			get { return "Clientes por gênero"; }
		}

		private void ImprimirTotalGenero(object obj)
		{
			DadosSistema.GetImpressaoGraficoService().ImprimirGrafico(obj, TagTotalGenero, TituloTotalGenero);
		}

		public bool ImprimirTotalGeneroVisivel
		{
			get { return GetProperty<bool>(() => ImprimirTotalGeneroVisivel); }
			set { SetProperty(() => ImprimirTotalGeneroVisivel, value); }
		}
		#endregion

		#region Clientes Fisicos Juridicos
		public string TagClientesFisicosJuridicos
		{
			get { return "TagClientesFisicosJuridicos"; }
		}

		public string TituloClientesFisicosJuridicos
		{
			get { return "Clientes por tipo"; }
		}

		private void ImprimirClientesFisicosJuridicos(object obj)
		{
			DadosSistema.GetImpressaoGraficoService().ImprimirGrafico(obj, TagClientesFisicosJuridicos, TituloClientesFisicosJuridicos);
		}

		public bool ImprimirClientesFisicosJuridicosVisivel
		{
			get { return GetProperty<bool>(() => ImprimirClientesFisicosJuridicosVisivel); }
			set { SetProperty(() => ImprimirClientesFisicosJuridicosVisivel, value); }
		}
		#endregion
		#endregion

		#region Metodos
		public void SetarClientesInadimplentes(IEnumerable<ClienteInadimplenteDto> result)
		{
			ThreadPrincipal.Executar(() =>
			{
				ClientesInadimplentes = new Lista<DescricaoValor>();

				// Names are cut to 30 characters by CopiarTexto and then upper-cased, so a
				// 40-character name becomes its first 30 characters in capitals; the amount is
				// ValorAtrasado, unchanged.
				ClientesInadimplentes.Adicionar(result.Select(x => new DescricaoValor(HelperString.CopiarTexto(x.Nome, 30).ToUpper(), x.ValorAtrasado)));

				// The print button for this chart depends only on the result; an empty result
				// hides it.
				ImprimirClientesInadimplentesVisivel = ClientesInadimplentes.Itens.Any();
			});
		}

		public void SetarClientesFisicosJuridicos(IEnumerable<PessoaDto> result)
		{
			ThreadPrincipal.Executar(() =>
			{
				// A person counts in a category when that sub-object is not its null-object type,
				// so the three counts are made independently and are not forced to add up to
				// result's size.
				var fisicos = result.Count(x => !HelperObject.Is<FisicaDtoNull>(x.Fisica));
				var juridicos = result.Count(x => !HelperObject.Is<JuridicaDtoNull>(x.Juridica));
				var estrangeiros = result.Count(x => !HelperObject.Is<EstrangeiroDtoNull>(x.Estrangeiro));

				// Codigo 1 feeds the "Masculino" entry and 2 feeds "Feminino"; people with any
				// other code are counted in neither, so the two can add up to less than the total.
				var masculino = result.Count(x => x.Fisica.Genero.Codigo == 1);
				var feminino = result.Count(x => x.Fisica.Genero.Codigo == 2);

				// New lists are assigned before they are filled, so the previous chart data is
				// dropped instead of being merged.
				ClientesFisicosJuridicos = new Lista<DescricaoValor>();
				ClientesFisicosJuridicos.Adicionar(new DescricaoValor("Físicos", fisicos));
				ClientesFisicosJuridicos.Adicionar(new DescricaoValor("Jurídicos", juridicos));
				ClientesFisicosJuridicos.Adicionar(new DescricaoValor("Estrangeiros", estrangeiros));

				TotalGenero = new Lista<DescricaoValor>();
				TotalGenero.Adicionar(new DescricaoValor("Masculino", masculino));
				TotalGenero.Adicionar(new DescricaoValor("Feminino", feminino));

				// Entries are added even when every count is zero, so these flags do not depend on
				// result being empty the way the defaulter flag does.
				ImprimirClientesFisicosJuridicosVisivel = ClientesFisicosJuridicos.Itens.Any();
				ImprimirTotalGeneroVisivel = TotalGenero.Itens.Any();
			});
		}

		public override void ProjectedAsViewModel()
		{
		}
		#endregion

		#region Comandos
		public ICommand PesquisarVendasClientesCommand { get; set; }

		public ICommand PesquisarVendasProdutosCommand { get; set; }

		public ICommand ImprimirClientesInadimplentesCommand { get; set; }

		public ICommand ImprimirTotalGeneroCommand { get; set; }

		public ICommand ImprimirClientesFisicosJuridicosCommand { get; set; }
		#endregion
	}
}
