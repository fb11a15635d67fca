/*
 * Holds a product line authorized by a PBM: barcode, quantity, unit price, pass-through amount,
 * discount, pharmacy price and description. Only Repasse has a public setter; discount,
 * description and pharmacy price are set through the fluent methods, and the rest only from
 * derived code. Both totals are recomputed on every read.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms
{
    [RootClass("ProdutoAutorizado")]
    public class ProdutoAutorizado
    {
        public string CodigoBarras { get; protected set; }

        public int Quantidade { get; protected set; }

        public decimal PrecoUnitario { get; protected set; }

        public decimal Repasse { get; set; }

        public decimal Desconto { get; protected set; }

        public decimal PrecoFarmacia { get; protected set; }

        public string Descricao { get; protected set; }

        /// <summary>
        /// A quantity of 3 at a unit price of 10.50 gives 31.50; the discount is not subtracted.
        /// </summary>
        public decimal Total { get { return Quantidade * PrecoUnitario; } }

        /// <summary>
        /// A quantity of 3 with Repasse 2.00 gives 6.00.
        /// </summary>
        public decimal TotalRepasse { get { return Quantidade * Repasse; } }

        public ProdutoAutorizado ComDesconto(decimal desconto)
        {
            Desconto = desconto;
            return this;
        }

        public ProdutoAutorizado ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        public ProdutoAutorizado ComPrecoFarmacia(decimal precoFarmacia)
        {
            PrecoFarmacia = precoFarmacia;
            return this;
        }
    }
}
