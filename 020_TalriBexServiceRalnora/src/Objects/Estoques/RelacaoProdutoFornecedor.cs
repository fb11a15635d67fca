/*
 * Immutable link between a supplier and a product through their resolved ids. It keeps the
 * supplier's own item code and the Id of the source row.
 */
namespace TalriBex.ServiceRalnora.Objects.Estoques
{
    public class RelacaoProdutoFornecedor
    {
        public RelacaoProdutoFornecedor(int id, int idFornecedor, string codigoProdutoFornecedor, int idProduto)
        {
            Id = id;
            IdFornecedor = idFornecedor;
            CodigoProdutoFornecedor = codigoProdutoFornecedor;
            IdProduto = idProduto;
        }

        public int Id { get; }
        public int IdFornecedor { get; }
        public string CodigoProdutoFornecedor { get; }
        public int IdProduto { get; }
    }
}
