/*
 * One report row for a produced item: its description, quantity, cost and sale prices,
 * raw-materials total and value total, all plain settable fields. OrcamentoIndustriaRelatorioDto
 * sums the two price fields across all rows.
 */
namespace MelriRa.Application.Main.Dto.Industrias.Orcamentos
{
    public class OrcamentoIndustriaRelatorioItemDto
    {
        public string ProdutoProduzidoDescricao { get; set; } = string.Empty;

        public decimal ProdutoProduzidoQuantidade { get; set; }

        public decimal ProdutoProduzidoPrecoCusto { get; set; }

        public decimal ProdutoProduzidoPrecoVenda { get; set; }

        public decimal TotalMateriasPrimas { get; set; }

        public decimal ProdutoProduzidoValorTotal { get; set; }
    }
}
