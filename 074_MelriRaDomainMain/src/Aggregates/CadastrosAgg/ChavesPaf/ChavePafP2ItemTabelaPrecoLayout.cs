/*
 * Builds the checked text for a price-table item from its price alone.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf
{
    public class ChavePafP2ItemTabelaPrecoLayout : ChavePafLayout<ItemTabelaPreco>

    {
        public ChavePafP2ItemTabelaPrecoLayout(ItemTabelaPreco itemTabelaPreco) : base(itemTabelaPreco)
        {
        }

        public ChavePafP2ItemTabelaPrecoLayout()
        {
        }

        public override string Layout
        {
            // The N format adds group separators and two decimals in the current culture, so
            // 1234.5 gives "1,234.50" under en-US.
            get { return string.Format("{0:N}", Entity.Preco); }
        }
    }
}
