/*
 * Declares an auxiliary tab for agricultural data with a fixed caption and subtitle, bound to the
 * DTO view model passed in.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Abas
{
    public class DadosAgropecuariosAbaViewModel : AbaAuxiliarViewModelBase
    {
        public DadosAgropecuariosAbaViewModel(IViewModelDtoBase viewModel)
            : base("DADOS AGROPECUÁRIOS", "Defensivos e guia de trânsito", viewModel)
        {

        }
    }
}
