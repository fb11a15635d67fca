/*
 * Interaction item wrapping a string InteracaoComando.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoLongComandoFocusable : ItemInteracaoBase<ItemInteracaoLongComandoFocusable, InteracaoComando<string>>
    {
        public ItemInteracaoLongComandoFocusable()
        {
        }

        public ItemInteracaoLongComandoFocusable(string descricao, InteracaoComando<string> valor) : base(descricao, valor)
        {
        }

        public override void Limpar()
        {
            // The factory supplies string.Empty rather than null, like the text command item and
            // unlike the consumer items.
            Valor.Limpar(() => string.Empty);
        }
    }
}
