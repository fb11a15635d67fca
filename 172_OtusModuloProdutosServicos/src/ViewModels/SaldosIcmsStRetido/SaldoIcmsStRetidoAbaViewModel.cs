/*
 * Declares the main tab of the withheld ICMS ST balance form, giving its title and subtitle and
 * binding it to the given view model.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.SaldosIcmsStRetido
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using ViewModels;    

    public class SaldoIcmsStRetidoAbaViewModel : AbaPrincipalViewModelBase
    {
        public SaldoIcmsStRetidoAbaViewModel(IViewModelPrincipal viewModel)
            : base("ICMS ST retido","Base de cálculo e valor", viewModel)
        {
        }
    }    
}
