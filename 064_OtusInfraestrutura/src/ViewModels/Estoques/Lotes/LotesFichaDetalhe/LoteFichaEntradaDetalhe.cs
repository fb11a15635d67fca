/*
 * Lot form for stock entries: it keeps the movement stock passed in and, when the base projection
 * calls CriarTiposEstoque, builds the stock-type combo from that stock together with the company
 * stock.
 */
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesFichaDetalhe
{
	public class LoteFichaEntradaDetalhe : LoteFichaManutencaoDetalhe
	{
		private readonly EstoqueDto _estoqueMovimentacao;

		public LoteFichaEntradaDetalhe(LoteDto dto, EstoqueDto estoque)
			: base(dto)
		{
			_estoqueMovimentacao = estoque;
		}

		protected override void CriarTiposEstoque()
		{
			TiposEstoque
				 = new TipoEstoqueEntradaViewModel(_estoqueMovimentacao, EstoqueProdutoEmpresa)
					  .ObterComboBox();
		}
	}
}
