/*
 * Provides the tab for closing a jornada, passing a fixed title and subtitle and the main view
 * model it hosts to AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Turnos.ViewModels.Jornadas
{
    public class JornadaFechamentoAbaViewModel : AbaPrincipalViewModelBase
    {
        #region [ Construtores ]

        public JornadaFechamentoAbaViewModel(IViewModelPrincipal viewModel)
            : base("Fechar jornada", "Dados para fechamento da jornada", viewModel)
        {

        }

        #endregion
    }
}
