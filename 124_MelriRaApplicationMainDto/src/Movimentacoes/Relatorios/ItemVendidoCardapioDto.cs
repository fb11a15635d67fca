/*
 * Plain data row for an item sold through a Cardapio, carrying codes, description, quantity,
 * price, discount, total, a count of items sold and a free-text movement detail.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class ItemVendidoCardapioDto
    {
        public string CodigoInterno { get; set; } = string.Empty;
        public string Descricao { get; set; } = string.Empty;
        public string Cardapio { get; set; } = string.Empty;
        public string CardapioReferencia { get; set; } = string.Empty;
        public decimal Quantidade { get; set; } = 0;
        public decimal PrecoVenda { get; set; } = 0;
        public decimal Desconto { get; set; } = 0;
        /// <summary>
        /// Total is stored, not computed from Quantidade, PrecoVenda and Desconto, so whoever fills
        /// the row must keep them consistent.
        /// </summary>
        public decimal Total { get; set; } = 0;
        /// <summary>
        /// An int count kept apart from the decimal Quantidade.
        /// </summary>
        public int NumeroItensVendidos { get; set; } = 0;
        public string DetalhesMovimentacao { get; set; } = string.Empty;
    }
}
