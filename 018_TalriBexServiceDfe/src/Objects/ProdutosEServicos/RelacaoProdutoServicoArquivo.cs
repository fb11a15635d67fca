/*
 * One row of the internal product relation. CodigoInterno is the key matched by
 * ProdutoServicoLista, and the prices here are used only when an NF-e item matches.
 */
namespace TalriBex.ServiceDfe.Objects.ProdutosEServicos
{
    public class RelacaoProdutoServicoArquivo
    {
        public string CodigoInterno { get; set; }
        public string NomeProduto { get; set; }
        public decimal Quantidade { get; set; }
        public decimal PrecoCusto { get; set; }
        public decimal PrecoVenda { get; set; }
        public bool Grade { get; set; }
    }
}
