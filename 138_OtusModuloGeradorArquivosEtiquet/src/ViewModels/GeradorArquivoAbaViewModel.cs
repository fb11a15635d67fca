/*
 * Defines the tab that wraps a main view model, giving the base class the fixed group title and
 * tab caption.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GeradorArquivosEtiquetas.ViewModels
{
    public class GeradorArquivoAbaViewModel : AbaPrincipalViewModelBase
    {
        public GeradorArquivoAbaViewModel(IViewModelPrincipal viewModel) : base("ETIQUETAS ELETRÔNICAS", "Gerador de arquivos", viewModel) { }
    }
}
