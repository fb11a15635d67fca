/*
 * Defines the Shipay-flavoured tab with the captions "Pagamento Digital" and "Dados principais",
 * wrapping the main view model passed to its constructor.
 */
using MelriRa.Application.Main.Dto.Automacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    public class InclusaoCarteiraDigitalShipayAbaViewModel : AbaPrincipalViewModelBase
    {
        #region Construtores

        public InclusaoCarteiraDigitalShipayAbaViewModel(IViewModelPrincipal viewModel) : base("Pagamento Digital", "Dados principais", viewModel) { }

        #endregion   
    }
}
