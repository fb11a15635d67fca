/*
 * Builds product-supplier links from For_Estoque rows, given persons and products read beforehand.
 * Products are indexed by CodigoInterno, and persons are narrowed to those with a supplier code.
 * Each row that resolves to both a product and a supplier appends one RelacaoProdutoFornecedor, so
 * duplicate rows or repeated calls add repeated links.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using TalriBex.Framework.Helpers;

 namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico
{
    public class RelacaoProdutoFornecedorLista
    {
        private readonly IEnumerable<Pessoa> _pessoas;
        private readonly ILookup<string, ProdutoEServico> _produtosServicos;

        public RelacaoProdutoFornecedorLista(IEnumerable<Pessoa> pessoas, IEnumerable<ProdutoEServico> produtosServicos)
        {
            // Where is deferred, so this filter runs again on every supplier search and sees later
            // changes to the source sequence.
            _pessoas = pessoas.Where(p => p.CodigoFornecedor.IsNotNullOrEmpty());
            _produtosServicos = produtosServicos.ToLookup(p => p.CodigoInterno);
            RelacoesProdutosFornecedores = new List<RelacaoProdutoFornecedor>();
        }

        public void AdicionarRelacoesProdutosFornecedores(IEnumerable<For_Estoque> forEstoques)
        {
            foreach (var forEstoque in forEstoques)
            {
                // A missing key gives an empty group, so FirstOrDefault returns null; when several
                // products share the code, the first one is used.
                var produtoEServico = _produtosServicos[forEstoque.CodEstoque].FirstOrDefault();

                if (produtoEServico.IsNull()) continue;

                // The supplier is the person among whose supplier codes the row's code stands;
                // rows of a supplier that was not read are skipped too.
                var fornecedor = _pessoas.FirstOrDefault(p => p.CodigoFornecedor.Split(',').Contains(forEstoque.CodFornecedor));
                if (fornecedor.IsNull()) continue;

                // Codes are compared exactly after splitting on ',', so '3,7' matches '7' but '3,
                // 7' does not; the first matching person wins.
                RelacoesProdutosFornecedores.Add(new RelacaoProdutoFornecedor(produtoEServico.Codigo, forEstoque.CodProdutoFornecedor, fornecedor.Codigo.ToInt()));
            }
        }

        public IList<RelacaoProdutoFornecedor> RelacoesProdutosFornecedores { get; private set; }
    }
}
