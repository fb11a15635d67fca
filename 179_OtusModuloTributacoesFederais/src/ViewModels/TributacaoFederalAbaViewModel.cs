/*
 * Main tab of the federal tax form, with a fixed title and subtitle.
 */
namespace Otus.Modulo.TributacoesFederais.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class TributacaoFederalAbaViewModel : AbaPrincipalViewModelBase
    {
        #region [ Construtor ]

        /// <summary>
        /// The wrapped view model is handed to AbaPrincipalViewModelBase together with both fixed
        /// strings.
        /// </summary>
        public TributacaoFederalAbaViewModel(IViewModelPrincipal viewModel) : base("IMPOSTOS FEDERAIS", "IPI, PIS, COFINS...", viewModel)
        {
        }

        #endregion
    }
}
