using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.MovimentosConta.ViewModels;

namespace Otus.Modulo.MovimentosConta.Events
{
    /// <summary>
    /// Item de extrato atualizado
    /// </summary>
    public class ItemExtratoAtualizadoEvent
    {
        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="itemExtrato">View Model com o item de extrato</param>
        public ItemExtratoAtualizadoEvent(ItemLancamentoViewModel itemExtrato)
        {
            // The item is kept as given, so subscribers see the same view model instance, with any
            // later changes to it, not a snapshot.
            ItemExtrato = itemExtrato;
        }

        /// <summary>
        /// View Model com o item de extrato
        /// </summary>
        public ItemLancamentoViewModel ItemExtrato { get; protected set; }
    }
}
