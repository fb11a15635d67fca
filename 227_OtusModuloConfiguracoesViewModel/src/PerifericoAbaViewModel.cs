/*
 * Presents the peripheral settings view model as an auxiliary tab with a fixed title and subtitle.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class PerifericoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public PerifericoAbaViewModel(IViewModelDtoBase viewModelBase) : base("PERIFÉRICO", "Balança, Leitor serial, etc.", viewModelBase)
        {

        }
    }
}
