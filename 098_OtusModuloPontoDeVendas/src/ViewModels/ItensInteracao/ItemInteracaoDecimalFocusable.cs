/*
 * Decimal interaction item for a focusable field. Limpar sets its value to zero and leaves the
 * description unchanged.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{ 
    public class ItemInteracaoDecimalFocusable : ItemInteracaoBase<ItemInteracaoDecimalFocusable, decimal>
    {
        public ItemInteracaoDecimalFocusable()
        {
        }

        public ItemInteracaoDecimalFocusable(string descricao, decimal valor)
            : base(descricao, valor)
        {
        }

        public override void Limpar() => Valor = decimal.Zero;
    }
}
