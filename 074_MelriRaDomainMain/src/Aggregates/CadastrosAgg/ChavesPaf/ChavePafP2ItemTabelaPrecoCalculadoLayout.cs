/*
 * Builds the key text for a price-table item from its Preco alone, formatted with the "N" numeric
 * format of the current culture.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf
{
    public class ChavePafP2ItemTabelaPrecoCalculadoLayout : ChavePafLayout<ItemTabela>
    {
        public ChavePafP2ItemTabelaPrecoCalculadoLayout(ItemTabela itemTabelaPreco)
            : base(itemTabelaPreco)
        {
        }

        public override string Layout
        {
            // "N" adds group separators and the culture's default decimal places, so the text
            // depends on the thread culture: 1234.5 gives "1,234.50" under en-US but "1.234,50"
            // under pt-BR.
            get { return string.Format("{0:N}", Entity.Preco); }
        }
    }
}
