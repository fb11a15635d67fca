/*
 * Interaction item wrapping a string-typed InteracaoComando as its value; building and change
 * notification come from the base class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoButtonEditConsumidor : ItemInteracaoBase<ItemInteracaoButtonEditConsumidor, InteracaoComando<string>>
    {
        public ItemInteracaoButtonEditConsumidor()
        {
        }

        public ItemInteracaoButtonEditConsumidor(string descricao, InteracaoComando<string> valor) : base(descricao, valor)
        {
        }

        public override void Limpar()
        {
            // The delegate handed to Limpar returns null, whereas the text command items supply
            // string.Empty.
            Valor.Limpar(() => null);
        }
    }
}
