/*
 * Price-table report row: an item's code and description, its quantity and balance, its cost and
 * sale prices, and one price table's description and price, plus an integer Ordem. Strings start
 * empty and numbers start at zero.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
#nullable disable
    public class RelatorioProdutoServicoTabelaPrecoDto
    {
        private string _codigoInterno = string.Empty;
        private string _descricao = string.Empty;
        private string _tabelaPrecoDescricao = string.Empty;

        public string CodigoInterno
        {
            get => _codigoInterno;
            set => _codigoInterno = value;
        }

        public string Descricao
        {
            get => _descricao;
            set => _descricao = value;
        }

        public decimal Quantidade { get; set; }
        public decimal QuantidadeSaldo { get; set; }
        public decimal PrecoCusto { get; set; }
        public decimal PrecoVenda { get; set; }

        public string TabelaPrecoDescricao
        {
            get => _tabelaPrecoDescricao;
            set => _tabelaPrecoDescricao = value;
        }

        /// <summary>
        /// TabelaPrecoPreco is separate from PrecoVenda, so the table price and the sale price can
        /// differ within the same row.
        /// </summary>
        public decimal TabelaPrecoPreco { get; set; }
        public int Ordem { get; set; }
    }
}
