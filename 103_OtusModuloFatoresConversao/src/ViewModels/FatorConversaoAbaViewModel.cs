/*
 * Wraps a principal view model in a tab, passing the base its two heading texts;
 * FatorConversaoFormulario builds one around the record's view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.FatoresConversao.ViewModels
{
    public class FatorConversaoAbaViewModel : AbaPrincipalViewModelBase
    {
        public FatorConversaoAbaViewModel(IViewModelPrincipal viewModel) : base("FATOR DE CONVERSÃO", "Dados principais", viewModel)
        {
        }
    }
}
