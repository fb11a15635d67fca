/*
 * Wraps a view model as the "ITENS" tab of the order screen, passing validity and disposal through
 * to it.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Deliveries.ViewModels.Atendimentos
{
    public class ItensAbaViewModel : IAbaViewModelBase
    {
        public ItensAbaViewModel(IViewModelBase vm)
        {
            ViewModel = vm;
        }

        public void Dispose()
        {
            ViewModel.Dispose();
        }

        public string Titulo
        {
            get { return "ITENS"; }
        }

        /// <summary>
        /// Never assigned, so it stays null; SetarNumero ignores its argument and returns this same
        /// tab.
        /// </summary>
        public short? Numero { get; }

        public string SubTitulo
        {
            get { return "Itens do pedido"; }
        }

        public bool Valido
        {
            get { return ViewModel.Valido; }
        }

        public IViewModelBase ViewModel { get; }

        public IAbaViewModelBase SetarNumero(short numero)
        {
            return this;
        }
    }
}
