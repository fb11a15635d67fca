/*
 * Same shape as the editable consumer item, but the command carries a ConsumidorLocal instead of a
 * string.
 */
using Otus.Modulo.PontoDeVendas.Aggregates;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoButtonEditConsumidorReadOnly : ItemInteracaoBase<ItemInteracaoButtonEditConsumidorReadOnly, InteracaoComando<ConsumidorLocal>>
    {
        public ItemInteracaoButtonEditConsumidorReadOnly()
        {
        }

        public ItemInteracaoButtonEditConsumidorReadOnly(string descricao, InteracaoComando<ConsumidorLocal> valor) : base(descricao, valor)
        {
        }

        public override void Limpar()
        {
            // Clearing passes a factory that yields null, the only value this item ever supplies
            // for the slot.
            Valor.Limpar(() => null);
        }
    }
}
