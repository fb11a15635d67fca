/*
 * Declares an auxiliary tab for additional data with a fixed caption and subtitle, bound to the
 * DTO view model passed in.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Abas
{
    public class DadosAdicionaisAbaViewModel : AbaAuxiliarViewModelBase
    {
        public DadosAdicionaisAbaViewModel(IViewModelDtoBase viewModel)
            : base("DADOS ADICIONAIS", "Informações complementares", viewModel)
        {
        }
    }
}
