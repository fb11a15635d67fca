/*
 * Carries one product–supplier relation row as plain strings: supplier CNPJ and name, internal and
 * supplier codes, and product name.
 */
namespace TalriBex.ServiceDfe.Objects.RelacaoProdutosFornecedores
{
    public class ItemRelacaoProdutoFornecedorArquivo
    {
        public string Cnpj { get; set; }

        public string CodigoInterno { get; set; }

        public string CodigoFornecedor { get; set; }

        public string NomeFornecedor { get; set; }

        public string NomeProduto { get; set; }
    }
}
