/*
 * Tab wrapper that gives the Redução Z view model its header title and subtitle, passing both
 * texts and the wrapped view model to the base class without adding other behavior.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.GestaoArquivosPafEcf.ViewModels
{
    public class GestaoArquivoReducaoZAbaViewModel : AbaPrincipalViewModelBase
    {
        public GestaoArquivoReducaoZAbaViewModel(IViewModelPrincipal viewModel)
            : base("Arquivo Redução Z", "Processar arquivos por CRZ", viewModel)
        {
        }
    }
}
