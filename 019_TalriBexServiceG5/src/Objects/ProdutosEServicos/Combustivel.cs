/*
 * Fuel data with a natural-gas percentage and a TipoProdutoAnp link held both as an object and as
 * TipoProdutoAnpId, which are not synced here.
 */
using TalriBex.ServiceG5.Objects.TiposProdutoAnp;

namespace TalriBex.ServiceG5.Objects.ProdutosEServicos
{
    public class Combustivel
    {
        public int Id { get; set; }

        public decimal PercentualGasNatural { get; set; }

        public TipoProdutoAnp TipoProdutoAnp { get; set; }

        public int TipoProdutoAnpId { get; set; }
    }
}
