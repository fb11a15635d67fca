/*
 * Data for physical goods: a barcode and its standard, image bytes, a classification, shelf-life
 * days and TipoValidade, net and gross weights, a weighable flag, and optional Medicamento,
 * Composicao and Combustivel parts, each held both as an object and as an id.
 */
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.ProdutosEServicos
{
    public class Produto
    {
        public int Id { get; set; }

        public string CodigoBarra { get; set; }

        public ProdutosPadraoBarras PadraoBarra { get; set; }

        public byte[] Imagem { get; set; }

        public ClassificacaoDosProdutos Classificacao { get; set; }

        public int DiasValidade { get; set; }

        public decimal PesoLiquido { get; set; }

        public decimal PesoBruto { get; set; }

        public int MarcaId { get; set; }

        public Medicamento Medicamento { get; set; }

        /// <summary>
        /// Each part id is a plain int that reads 0 when it was never set, while the matching
        /// object reads null.
        /// </summary>
        public int MedicamentoId { get; set; }
        
        public Composicao Composicao { get; set; }

        public int ComposicaoId { get; set; }

        public Combustivel Combustivel { get; set; }

        public int CombustivelId { get; set; }

        public bool Pesavel { get; set; }

        public TipoValidade TipoValidade { get; set; }
    }
}
