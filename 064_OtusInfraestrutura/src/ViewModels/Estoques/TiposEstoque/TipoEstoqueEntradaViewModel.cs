/*
 * Entry version of the generic stock-type view model, binding the serial, grade and lot entry view
 * models and only forwarding the movement DTO and company-stock DTO to its base.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais;

namespace Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque
{
	public class TipoEstoqueEntradaViewModel : TipoEstoqueViewModel<SeriaisViewModel.SerialEntradaViewModel, GradePrincipalEntradaViewModel, LotesViewModel.LoteEntradaViewModel>
	{
		public TipoEstoqueEntradaViewModel(EstoqueDto estoqueMovimentacaoDto, EstoqueDto estoqueProdutoEmpresa)
			: base(estoqueMovimentacaoDto, estoqueProdutoEmpresa)
		{
		}
	}
}
