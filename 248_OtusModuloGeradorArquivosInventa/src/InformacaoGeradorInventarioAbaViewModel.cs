/*
 * Main tab wrapping the information view model, with the fixed title "INFORMAÇÕES" and subtitle
 * "Modelo, data, preço...", passed straight to the base class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GeradorArquivosInventario.ViewModels
{
    public class InformacaoGeradorInventarioAbaViewModel : MelriRa.Infrastructure.Crosscutting.Mvvm.AbaPrincipalViewModelBase
    {
        public InformacaoGeradorInventarioAbaViewModel(IViewModelPrincipal viewModel) : base("INFORMAÇÕES", "Modelo, data, preço...", viewModel)
        {
        }
    }
}
