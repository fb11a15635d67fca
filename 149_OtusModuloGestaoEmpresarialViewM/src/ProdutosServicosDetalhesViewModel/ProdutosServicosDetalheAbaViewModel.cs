/*
 * Tab wrapper that gives a products-and-services view model its fixed tab label and description
 * through AbaViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.ProdutosServicosDetalhesViewModel
{
	public class ProdutosServicosDetalheAbaViewModel : AbaViewModelBase
	{
		public ProdutosServicosDetalheAbaViewModel(IViewModelBase viewModel)
			: base("PRODUTOS E SERVIÇOS", "Lista de produtos e serviços", viewModel)
		{
		}
	}
}
