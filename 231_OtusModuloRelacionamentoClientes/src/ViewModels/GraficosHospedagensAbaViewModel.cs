/*
 * Defines the hotel indicators tab by passing its title, its occupancy subtitle and the given view
 * model to AbaAuxiliarViewModelBase.
 */
namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class GraficosHospedagensAbaViewModel : AbaAuxiliarViewModelBase
    {
        #region Construtores

        public GraficosHospedagensAbaViewModel(IViewModelDtoBase viewModel)
            : base("Indicadores hoteleiros", "Taxa de ocupação, períodos", viewModel)
        {
        }

        #endregion
    }
}
