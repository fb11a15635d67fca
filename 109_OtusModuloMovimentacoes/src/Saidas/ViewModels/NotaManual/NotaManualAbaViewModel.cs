/*
 * Main tab for NotaManual screens, passing the fixed texts "NOTA MANUAL" and "F1 - Atalhos" and
 * the given view model to its base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaManual
{
    public class NotaManualAbaViewModel : AbaPrincipalViewModelBase
    {
        public NotaManualAbaViewModel(IViewModelPrincipal viewModel) : base("NOTA MANUAL", "F1 - Atalhos", viewModel)
        {
        }
    }
}
