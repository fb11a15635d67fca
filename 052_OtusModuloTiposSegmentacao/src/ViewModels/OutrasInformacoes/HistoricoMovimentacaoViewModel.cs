/*
 * Fills the movements tab with the movement history of one segmentation type. The base class owns
 * the date range, the search command and the Itens list. This class supplies only the query and
 * the labels for the tab and its grid printout.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.TiposSegmentacao.ViewModels.OutrasInformacoes
{
	public class HistoricoMovimentacaoViewModel : OutrasInformacoesViewModelBase<HistoricoMovimentacaoPessoaDto>,
		IViewModelInformacaoAba,
		IViewModelImprimirGrid
	{
		public HistoricoMovimentacaoViewModel(TipoSegmentacaoDto dto, IWService service) : base(dto, service) { }

		protected override Task<IEnumerable<HistoricoMovimentacaoPessoaDto>> ExecutarPesquisa()
		{
			// Queries with the model's Id and the base's DataInicial and DataFinal through the
			// service channel. The base's Pesquisar awaits the returned task and stores its result
			// in Itens.
			return Service.Canal<ITipoSegmentacaoOutrasInformacoesModuleService, Task<IEnumerable<HistoricoMovimentacaoPessoaDto>>>(service => service.ObterHistoricosMovimentacaoTipoSegmentacao(Model.Id,DataInicial,DataFinal));
		}

		public string Titulo => "Movimentações";

		public string SubTitulo => "Histórico de lançamentos";
		
		public string TagProperty => "PessoaHistoricoMovimentacaoGridControl";

		public string TituloRelatorio => $"Histórico das movimentações - {Model.ToText}";

		public bool Retrato => false;
	}
}
