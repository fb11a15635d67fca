/*
 * Links a supplier's own product code to a supplier Id and an internal product or service Id.
 */
namespace TalriBex.ServiceDfe.Objects.RelacaoProdutosFornecedores
{
    public class ItemRelacaoProdutoFornecedor
    {
        public string CodigoProdutoFornecedor { get; set; }

        public int IdFornecedor { get; set; }

        public int IdProdutoServico { get; set; }
    }
}
