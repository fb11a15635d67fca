/*
 * Product item with its own rounding: quantity is read back rounded to four places, the gross
 * total is price times that quantity passed through TruncarDuasCasasDecimais, and Total is gross
 * minus discount plus other expenses.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public class ItemDocumentoFiscalSaidaProdutoNfce : ItemDocumentoFiscalSaidaProduto
    {
        public override decimal Total => ((TotalBruto) - TotalDesconto ) + TotalOutrasDespesas;

        public override decimal TotalBruto => (PrecoUnitario * Quantidade).TruncarDuasCasasDecimais();

        public override decimal Quantidade
        {
            get => _quantidade.Arredondar(4);
            // The raw value is stored, and rounding happens only when the value is read.
            protected set => _quantidade = value;
        }

        public ItemDocumentoFiscalSaidaProdutoNfce()
        {
            this.DefaultForRepository();
        }
    }
}
