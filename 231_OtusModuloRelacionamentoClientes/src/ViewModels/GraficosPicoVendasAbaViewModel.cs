/*
 * Defines the sales peak tab by passing its title, its time-period subtitle and the given view
 * model to AbaAuxiliarViewModelBase.
 */
namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class GraficosPicoVendasAbaViewModel : AbaAuxiliarViewModelBase
    {
        #region Construtores

        public GraficosPicoVendasAbaViewModel(IViewModelDtoBase viewModel)
            : base("Pico de vendas", "Horários, dias da semana, meses", viewModel)
        {
        }

        #endregion
    }
}
