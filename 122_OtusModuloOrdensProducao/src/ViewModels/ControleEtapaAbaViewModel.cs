/*
 * Presents a production step as an auxiliary tab, passing the step DTO's Descricao, its Situacao
 * and the step view model itself to the tab base class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.OrdensProducao.ViewModels
{
    public class ControleEtapaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ControleEtapaAbaViewModel(EtapaProducaoViewModel viewModel)
            : base(viewModel.Dto.Descricao, viewModel.Situacao, viewModel)
        {
        }
    }
}
