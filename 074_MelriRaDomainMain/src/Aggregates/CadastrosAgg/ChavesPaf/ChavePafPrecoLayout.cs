/*
 * Builds the checked text for a sale price from its value alone.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf
{
    public class ChavePafPrecoLayout : ChavePafLayout<Venda>
    {
        public ChavePafPrecoLayout(Venda venda) : base(venda)
        {
        }

        public ChavePafPrecoLayout()
        {
        }

        public override string Layout
        {
            // Uses N formatting, so under en-US 10 gives "10.00".
            get { return string.Format("{0:N}", Entity.Valor); }
        }
    }
}
