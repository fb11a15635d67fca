/*
 * Main tab titled "PIS/COFINS" with subtitle "Descrição", wrapping the principal view model passed
 * to it under the main tab base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins
{
    public class TributacaoPISCOFINSAbaViewModel : AbaPrincipalViewModelBase
    {
        public TributacaoPISCOFINSAbaViewModel(IViewModelPrincipal viewModelPrincipal)
            : base("PIS/COFINS", "Descrição", viewModelPrincipal)
        {

        }
    }
}
