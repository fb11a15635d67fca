/*
 * A data holder for a sale-price calculation index. One setter copies its id, description, four
 * percentages and two flags without changing them, and the setters are private. No method here
 * computes a price from these values.
 */
namespace TalriBex.Framework.Models.Cadastros.IndicesCalculosPrecoVenda
{
    public class IndiceCalculoPrecoVendaConversao
    {
        /// <summary>
        /// Values are stored exactly as passed: the percentages are not range-checked, and nothing
        /// stops MargemBruta and Markup from being true together.
        /// </summary>
        public void SetarIndiceCalculoPrecoCusto(int id, string descricao, decimal percentualImposto,
            decimal percentualComissao, decimal percentualCustoFixo,
            decimal percentualLucro, bool margemBruta, bool markup)
        {
            Id = id;
            Descricao = descricao;
            PercentualImposto = percentualImposto;
            PercentualComissao = percentualComissao;
            PercentualCustoFixo = percentualCustoFixo;
            PercentualLucro = percentualLucro;
            MargemBruta = margemBruta;
            Markup = markup;
        }

        public int Id { get; private set; }
        public string Descricao { get; private set; }
        public decimal PercentualImposto { get; private set; }
        public decimal PercentualComissao { get; private set; }
        public decimal PercentualCustoFixo { get; private set; }
        public decimal PercentualLucro { get; private set; }
        public bool MargemBruta { get; private set; }
        public bool Markup { get; private set; }
    }
}
