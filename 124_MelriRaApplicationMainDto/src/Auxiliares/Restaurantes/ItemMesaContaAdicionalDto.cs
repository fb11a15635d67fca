/*
 * Holds one add-on line: product and price table references, display text, printer details and
 * group. It also derives money totals from quantity and unit price. TotalBruto multiplies the two
 * stored values, and ObterTotal scales that product by a quantity supplied from outside. Nothing
 * is cached, so both totals follow any later change to Quantidade or PrecoUnitario.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Restaurantes
{
    public class ItemMesaContaAdicionalDto
    {
        string produtoEmpresaReferencia = string.Empty;        
        string descricaoTela = string.Empty;        
        string impressoraDescricao = string.Empty;
        string impressoraCaminho = string.Empty;
        string impressoraReferencia = string.Empty;
        string descricaoGrupo = string.Empty;

        public string ProdutoEmpresaReferencia
        {
            get => produtoEmpresaReferencia;
            set => produtoEmpresaReferencia = value;
        }

        public string TabelaPrecoReferencia { get; set; } = string.Empty;

        public string DescricaoTela
        {
            get => descricaoTela;
            set => descricaoTela = value;
        }

        public decimal Quantidade { get; set; }
        public decimal PrecoUnitario { get; set; }

        public string ImpressoraDescricao
        {
            get => this.impressoraDescricao;
            set => this.impressoraDescricao = value;
        }

        public string ImpressoraCaminho
        {
            get => this.impressoraCaminho;
            set => this.impressoraCaminho = value;
        }

        public string ImpressoraReferencia
        {
            get => this.impressoraReferencia;
            set => this.impressoraReferencia = value;
        }

        public string DescricaoGrupo
        {
            get => this.descricaoGrupo;
            set => this.descricaoGrupo = value;
        }

        /// <summary>
        /// Computed on each read. With PrecoUnitario 2.50 and Quantidade 3 it gives 7.50, and it
        /// gives zero if either value is zero.
        /// </summary>
        public decimal TotalBruto => PrecoUnitario * Quantidade;

        /// <summary>
        /// Multiplies the gross per line by the given count: 7.50 with itemQuantidade 2 gives
        /// 15.00. Very large decimal products throw OverflowException.
        /// </summary>
        public decimal ObterTotal(decimal itemQuantidade)
        {
            return TotalBruto * itemQuantidade;
        }
    }
}
