using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.DeclaracoesExportacao.ViewModels
{
    /// <summary>
    /// Classe de abstração do aba da declaração de exportação.
    /// </summary>
    public class DeclaracaoExportacaoAbaViewModel : AbaPrincipalViewModelBase
    {
        /// <summary>
        /// Construtor da classe <see cref="DeclaracaoExportacaoAbaViewModel"/>.
        /// </summary>
        /// <param name="viewModel">Instância do <see cref="IViewModelPrincipal"/>.</param>
        public DeclaracaoExportacaoAbaViewModel(IViewModelPrincipal viewModel)
            : base("DECLARAÇÃO EXPORTAÇÃO", "Dados principais", viewModel)
        {
        }
    }
}
