/*
 * Defines the main tab of a person record by passing the fixed texts "PESSOA" and "Dados
 * principais" and the given view model to AbaPrincipalViewModelBase.
 */
namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Pessoas
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class PessoaAbaViewModel : AbaPrincipalViewModelBase
    {
        public PessoaAbaViewModel(IViewModelPrincipal viewModel) : base("PESSOA", "Dados principais", viewModel)
        {
        }
    }
}
