/*
 * Tab view model that passes two fixed labels and the wrapped main view model unchanged to
 * AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.RelacoesPisCofinsEntrada.ViewModels
{
    public class RelacaoPisCofinsEntradaAbaViewModel : AbaPrincipalViewModelBase
    {
        public RelacaoPisCofinsEntradaAbaViewModel(IViewModelPrincipal viewModel)
            : base("PIS/COFINS", "Relação CST", viewModel) 
        {
        }
    }
}
