/*
 * Read-only variant of the normal stock-type view model; it only passes the DTO to its base.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque
{
	public class TipoEstoqueNormalReadOnlyViewModel : TipoEstoqueNormalViewModel
	{
		public TipoEstoqueNormalReadOnlyViewModel(EstoqueDto estoqueDto) : base(estoqueDto)
		{
		}
	}
}
