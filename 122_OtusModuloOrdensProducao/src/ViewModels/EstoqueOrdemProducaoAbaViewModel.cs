/*
 * Declares the main tab used for production order stock, titled "Produto produzido", with a
 * subtitle that defaults to "Matérias-primas" and wraps the given main view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.OrdensProducao.ViewModels
{
    public class EstoqueOrdemProducaoAbaViewModel : AbaPrincipalViewModelBase
    {
        public EstoqueOrdemProducaoAbaViewModel(IViewModelPrincipal viewModel, string subtitulo = "Matérias-primas") : base("Produto produzido", subtitulo, viewModel)
        {

        }
    }
}
