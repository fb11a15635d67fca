/*
 * Tab wrapper that gives the fiscal-file upload view model a fixed title and subtitle through the
 * shared tab base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoPainelContabeis.ViewModels
{
    public class EnviarArquivoFiscalAbaViewModel : AbaAuxiliarViewModelBase
    {
        public EnviarArquivoFiscalAbaViewModel(IViewModelDtoBase viewModel) : base("ARQUIVOS FISCAIS", "Sintegra/Sped Fiscal/EFD", viewModel) { }
    }
}
