/*
 * Step one tab, captioned "1º PASSO" / "Definição do período". It uses the principal tab base
 * around an IViewModelPrincipal.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GeradorArquivosEfdContribuicao.ViewModels
{
    public class Passo1AbaViewModel : AbaPrincipalViewModelBase
    {
        public Passo1AbaViewModel(IViewModelPrincipal viewModel)
            :base("1º PASSO", "Definição do período", viewModel)
        {

        }
    }
}
