/*
 * A tab titled IMPORTAÇÃO ABC FARMA that shows the import view model; the form passes its own
 * shared instance.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ImportacoesAbcFarma.ViewModels
{
    public class ImportacaoAbcFarmaAbaViewModel : AbaViewModelBase
    {
        public ImportacaoAbcFarmaAbaViewModel(ImportacaoAbcFarmaViewModel viewModel)
            : base("IMPORTAÇÃO ABC FARMA", "Importar produtos Abc Farma", viewModel)
        { }
    }
}
