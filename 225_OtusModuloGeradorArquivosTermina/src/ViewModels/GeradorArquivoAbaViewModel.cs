/*
 * Defines the tab that holds the terminal price-lookup generator form.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GeradorArquivosTerminalConsulta.ViewModels
{
    public class GeradorArquivoAbaViewModel : AbaPrincipalViewModelBase
    {
        /// <summary>
        /// Passes the tab's two captions and the wrapped view model to the base tab.
        /// </summary>
        public GeradorArquivoAbaViewModel(IViewModelPrincipal viewModel)
            : base("TERMINAL DE CONSULTA", "Gerador de arquivos", viewModel)
        {
        }
    }
}
