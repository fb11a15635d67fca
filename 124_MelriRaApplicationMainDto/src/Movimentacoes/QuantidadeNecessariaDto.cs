/*
 * Holds a product's stock, balance and required quantities with its required EstoqueDto, and
 * derives how much is missing from stock. Strings default to empty and EstoqueNecessario to an
 * EstoqueDtoNull.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class QuantidadeNecessariaDto
    {
        private string produtoEmpresaReferencia = string.Empty;
        private string codigoInterno = string.Empty;
        private string descricao = string.Empty;
        
        public string ProdutoEmpresaReferencia 
        {
            get { return this.produtoEmpresaReferencia; }
            set { this.produtoEmpresaReferencia = value; }
        }

        public string CodigoInterno
        {
            get { return this.codigoInterno; }
            set { this.codigoInterno = value; }
        }

        public string Descricao 
        {
            get { return this.descricao; }
            set { this.descricao = value; }
        }

        public decimal QuantidadeEstoque { get; set; }

        public decimal QuantidadeSaldo { get; set; }

        public decimal QuantidadeNecessaria { get; set; }

        private EstoqueDto estoqueNecessario = new EstoqueDtoNull();

        public EstoqueDto EstoqueNecessario
        {
            get { return this.estoqueNecessario; }
            set { this.estoqueNecessario = value; }
        }

        /// <summary>
        /// The shortfall is clamped at zero: needed 10 with 4 in stock gives 6, while needed 3 with
        /// 5 in stock gives 0 rather than -2. QuantidadeSaldo plays no part.
        /// </summary>
        public decimal DiferencaEstoque
        {
            get { return (this.QuantidadeNecessaria - this.QuantidadeEstoque) < 0 ? 0 : (this.QuantidadeNecessaria - this.QuantidadeEstoque); }
        }
    }
}
