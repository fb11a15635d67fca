/*
 * Passes the title "Notas fiscais", the subtitle listing the note kinds and the wrapped view model
 * to AbaAuxiliarViewModelBase; adds no behaviour.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    public class MovimentacaoReferenciadaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public MovimentacaoReferenciadaAbaViewModel(IViewModelDtoBase viewModel)
            : base("Notas fiscais", "NF-e, Avulsa e Produtor rural", viewModel)
        {

        }
    }
}
