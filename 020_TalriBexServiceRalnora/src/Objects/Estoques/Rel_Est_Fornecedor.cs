/*
 * Raw product-supplier link row, resolved into RelacaoProdutoFornecedor by
 * RelacaoProdutoFornecedorLista.
 */
namespace TalriBex.ServiceRalnora.Objects.Estoques
{
    public class Rel_Est_Fornecedor
    {
        public int Id { get; set; }
        public string Cod_Fornecedor { get; set; }
        public string Cod_Item_Fornecedor { get; set; }
        public string Codigo { get; set; }
    }
}
