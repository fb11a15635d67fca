/*
 * Main-data tab for an object. It passes the fixed strings "OBJETO" and "Dados principais" and its
 * owning view model to AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Objetos.ViewModels
{
    public class ObjetoAbaViewModel : AbaPrincipalViewModelBase
    {
        #region Construtor Pai

        public ObjetoAbaViewModel(IViewModelPrincipal viewModel)
            : base("OBJETO", "Dados principais", viewModel)
        { }

        #endregion Construtor Pai

    }
}
