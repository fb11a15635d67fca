/*
 * Row of a product-supplier relation file. Each text field carries a Length attribute, only
 * CodigoInterno is also marked Editable, and NomeProduto is marked Ignore and has no length.
 */
using TalriBex.Framework.Attributes;

namespace TalriBex.Framework.Models.Cadastros.RelacoesProdutosFornecedores
{
    public class ItemRelacaoProdutoFornecedorArquivoConversao
    {        
        [Length(125)]
        public string Cnpj { get; set; }
        [Length(300)]
        public string NomeFornecedor { get; set; }
        [Length(120)]
        public string CodigoFornecedor { get; set; }
        [Length(100)]
        [Editable]
        public string CodigoInterno { get; set; }
        [Ignore]
        public string NomeProduto { get; set; }        
    }
}
