/*
 * Main tab of the DF-e settings form, labelled "SERVIDOR" with the caption for the server
 * configuration.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConfiguracoesDFe.ViewModels
{
    public class GeralAbaViewModel : AbaPrincipalViewModelBase
    {
        public GeralAbaViewModel(IViewModelPrincipal viewModel)
            : base("SERVIDOR", "Configurações do servidor", viewModel) { }
    }
}
