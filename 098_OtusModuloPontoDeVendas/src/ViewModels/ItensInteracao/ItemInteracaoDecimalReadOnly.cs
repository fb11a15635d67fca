/*
 * Decimal interaction item for a read-only display. Clearing it resets the value to decimal zero
 * and keeps the description.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{ 
    public class ItemInteracaoDecimalReadOnly : ItemInteracaoBase<ItemInteracaoDecimalReadOnly, decimal>
    {
        public ItemInteracaoDecimalReadOnly()
        {
        }

        public ItemInteracaoDecimalReadOnly(string descricao, decimal valor)
            : base(descricao, valor)
        {
        }

        public override void Limpar() => Valor = decimal.Zero;
    }
}
