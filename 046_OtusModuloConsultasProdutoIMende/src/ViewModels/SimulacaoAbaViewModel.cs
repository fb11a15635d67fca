/*
 * Declares the auxiliary tab for the simulation screen, passing the fixed strings "SIMULAÇÃO" and
 * "Produtos para simulação" plus the wrapped view model to the base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConsultasProdutoIMendes.ViewModels
{
    public class SimulacaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public SimulacaoAbaViewModel(IViewModelDtoBase viewModel)
            : base("SIMULAÇÃO", "Produtos para simulação", viewModel)
        {
        }
    }
}
