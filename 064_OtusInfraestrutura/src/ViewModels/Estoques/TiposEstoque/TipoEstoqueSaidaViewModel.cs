/*
 * Outflow version of the generic stock-type view model, binding the serial, grade and lot outflow
 * view models and forwarding both DTOs to its base.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais;

namespace Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque
{
	public class TipoEstoqueSaidaViewModel : TipoEstoqueViewModel<SeriaisViewModel.SerialSaidaViewModel, GradePrincipalSaidaViewModel, LotesViewModel.LoteSaidaViewModel>
	{
		public TipoEstoqueSaidaViewModel(EstoqueDto estoqueMovimentacaoDto, EstoqueDto estoqueProdutoEmpresa)
			: base(estoqueMovimentacaoDto, estoqueProdutoEmpresa)
		{
		}
	}
}
