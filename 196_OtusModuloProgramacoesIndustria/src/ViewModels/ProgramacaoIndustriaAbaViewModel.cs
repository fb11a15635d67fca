/*
 * Main tab that presents the programming view model under the title "Programação" and the subtitle
 * "Ordens de produção".
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;


namespace Otus.Modulo.ProgramacoesIndustria.ViewModels
{
    public class ProgramacaoIndustriaAbaViewModel : AbaPrincipalViewModelBase
    {
        public ProgramacaoIndustriaAbaViewModel(IViewModelPrincipal viewModel) : base("Programação", "Ordens de produção", viewModel)
        {
        }
    }
}
