/*
 * The main tab for a FormatoAro record: it passes the caption "FORMATO DO ARO", the subtitle
 * "Dados principais" and the record's view model to the base tab.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.FormatosAro
{
    public class FormatoAroAbaViewModel : AbaPrincipalViewModelBase
    {
        public FormatoAroAbaViewModel(IViewModelPrincipal viewModel) : base("FORMATO DO ARO", "Dados principais", viewModel)
        {
        }
    }
}
