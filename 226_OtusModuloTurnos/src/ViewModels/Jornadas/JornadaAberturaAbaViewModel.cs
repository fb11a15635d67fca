/*
 * Provides the tab for opening a jornada, passing a fixed title and subtitle and the main view
 * model it hosts to AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Turnos.ViewModels.Jornadas
{
    public class JornadaAberturaAbaViewModel : AbaPrincipalViewModelBase
    {
        #region [ Construtores ]

        public JornadaAberturaAbaViewModel(IViewModelPrincipal viewModel)
            : base("Abrir jornada", "Dados para abertura da jornada", viewModel)
        {

        }

        #endregion
    }
}
