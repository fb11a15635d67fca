/*
 * Lot form for stock exits, together with the stock-type factory it uses. LoteFichaSaidaDetalhe
 * keeps the movement stock and, when projected, builds TiposEstoque through
 * TipoEstoqueLoteSaidaViewModel. That factory picks a grade, serial or plain exit wrapper from the
 * company stock's kind and links the wrapper back to the company stock.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais.SeriaisViewModel;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;

namespace Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesFichaDetalhe
{
	public class LoteFichaSaidaDetalhe : LoteFichaManutencaoDetalhe
	{
		private readonly EstoqueDto _estoqueMovimentacao;

		public LoteFichaSaidaDetalhe(LoteDto dto, EstoqueDto estoqueMovimentacao)
			: base(dto)
		{
			_estoqueMovimentacao = estoqueMovimentacao;
		}

		protected override void CriarTiposEstoque()
		{
			TiposEstoque = new TipoEstoqueLoteSaidaViewModel(_estoqueMovimentacao, EstoqueProdutoEmpresa).ObterComboBox();
		}
	}

	internal class TipoEstoqueLoteSaidaViewModel : TipoEstoqueSaidaViewModel
	{
		public TipoEstoqueLoteSaidaViewModel(EstoqueDto estoqueMovimentacaoDto, EstoqueDto estoqueProdutoEmpresa)
			: base(estoqueMovimentacaoDto, estoqueProdutoEmpresa)
		{
		}

		public override TipoEstoque ObterTipoEstoque()
		{
			EstoqueDto estoqueDto = ObterEstoqueDto(EstoqueProdutoEmpresa, EstoqueMovimentacaoDto);
			TipoEstoque tipoEstoque = null;
			// The kind is tested on the company stock, grade first, then serial, then normal,
			// while the wrapper receives the stock from ObterEstoqueDto cast with as, which gives
			// null when it is not the tested subtype.
			if (EstoqueProdutoEmpresa.Is<EstoqueGradeDto>())
			{
				tipoEstoque = new Grade<GradePrincipalSaidaViewModel>(estoqueDto as EstoqueGradeDto);
			}
			else if (EstoqueProdutoEmpresa.Is<EstoqueSerialDto>())
			{
				tipoEstoque = new Serial<SerialSaidaViewModel>(estoqueDto as EstoqueSerialDto);
			}
			else if (EstoqueProdutoEmpresa.IsNormal)
			{
				tipoEstoque = new NormalSaida(estoqueDto);
			}
			tipoEstoque.SetarEstoqueProdutoEmpresa(EstoqueProdutoEmpresa);
			return tipoEstoque;
		}
	}
}
