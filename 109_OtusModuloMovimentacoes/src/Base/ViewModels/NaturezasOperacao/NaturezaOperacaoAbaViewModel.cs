/*
 * Main tab of the operation-nature form; it passes two fixed captions and the principal view model
 * it is given to the shared tab base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.NaturezasOperacao
{
    public class NaturezaOperacaoAbaViewModel : AbaPrincipalViewModelBase
    {
        #region Construtores

        public NaturezaOperacaoAbaViewModel(IViewModelPrincipal viewModel)
            : base("Natureza operação", "Dados principais", viewModel)
        {
        }

        #endregion Construtores
    }
}
