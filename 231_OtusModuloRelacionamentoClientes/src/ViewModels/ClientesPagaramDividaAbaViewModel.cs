/*
 * Defines an auxiliary tab for clients who paid a debt by passing a title, a subtitle and the
 * given view model to AbaAuxiliarViewModelBase.
 */
namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class ClientesPagaramDividaAbaViewModel : AbaAuxiliarViewModelBase
    {
        #region Construtores

        public ClientesPagaramDividaAbaViewModel(IViewModelDtoBase viewModel)
            : base("Pagaram dívida", "Pagaram última prestação", viewModel)
        {
        }

        #endregion
    }
}
