/*
 * Main tab for products and services, passing the title, the subtitle "Dados principais" and the
 * owning IViewModelPrincipal to AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels
{
    public class ProdutoServicoAbaViewModel : AbaPrincipalViewModelBase
    {
        public ProdutoServicoAbaViewModel(IViewModelPrincipal viewModel)
            : base("PRODUTOS E SERVIÇOS", "Dados principais", viewModel)
        { }
    }
}
