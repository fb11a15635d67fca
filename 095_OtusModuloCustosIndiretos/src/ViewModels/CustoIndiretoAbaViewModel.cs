using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.CustosIndiretos.ViewModels
{
    /// <summary>
    /// ViewModel de apoio para criar uma nova aba no formulario principal.
    /// </summary>
    public class CustoIndiretoAbaViewModel : AbaPrincipalViewModelBase
    {
        #region [ Construtor ]

        /// <summary>
        /// Inicia uma nova instância da classe <see cref="CustoIndiretoAbaViewModel"/>.
        /// </summary>
        /// <param name="viewModel">Model que preenche o formulario.</param>
        public CustoIndiretoAbaViewModel(IViewModelPrincipal viewModel)
            : base("Custos indiretos", "Dados principais", viewModel)
        {
        }

        #endregion
    }
}
