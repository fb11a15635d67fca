using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.DeclaracoesExportacao.ViewModels
{
    /// <summary>
    /// Classe de abstração do aba Movimentações da declaração de exportação.
    /// </summary>
    public class DeclaracaoExportacaoMovimentacoesAbaViewModel : AbaAuxiliarViewModelBase
    {
        /// <summary>
        /// Auxiliary tab shown as "MOVIMENTAÇÕES" for the linked export invoices.
        /// </summary>
        public DeclaracaoExportacaoMovimentacoesAbaViewModel(IViewModelDtoBase viewModel)
            : base("MOVIMENTAÇÕES", "Notas fiscais de exportação", viewModel)
        {
        }
    }
}
