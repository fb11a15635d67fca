/*
 * Declares the "Ficha técnica" auxiliary tab, subtitled "Etapas e matérias primas", and passes the
 * given view model to the base tab.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Industria
{
    /// <summary>
    /// Dados da aba de ficha técnica.
    /// </summary>
    public class FichaTecnicaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public FichaTecnicaAbaViewModel(IViewModelDtoBase viewModel)
            : base("Ficha técnica", "Etapas e matérias primas", viewModel)
        {
        }
    }
}
