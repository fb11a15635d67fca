/*
 * Defines the lot tab, which hands its base class the caption "LOTES", the text "Número, data de
 * validade" and the owning main view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Estoques.Lotes
{
    public class LoteAbaViewModel : AbaPrincipalViewModelBase
    {
        public LoteAbaViewModel(IViewModelPrincipal viewModel)
            : base("LOTES", "Número, data de validade", viewModel)
        {
        }
    }
}
