/*
 * Turns raw Rel_Est_Fornecedor rows into RelacaoProdutoFornecedor links while the object is
 * constructed. It resolves each row's supplier through the people lookup and its product through
 * the product lookup. Rows that cannot be resolved are dropped without error.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceRalnora.Objects.Pessoas;

namespace TalriBex.ServiceRalnora.Objects.Estoques
{
    public class RelacaoProdutoFornecedorLista
    {
        public RelacaoProdutoFornecedorLista(IEnumerable<Rel_Est_Fornecedor> relacoesProdutoFornecedor, ILookup<int, Pessoa> pessoas, ILookup<string, ProdutoServico> produtosServicos)
        {
            Relacoes = GerarRelacoesProdutosFornecedores(relacoesProdutoFornecedor, pessoas, produtosServicos);
        }

        private IEnumerable<RelacaoProdutoFornecedor> GerarRelacoesProdutosFornecedores(IEnumerable<Rel_Est_Fornecedor> relacoesProdutoFornecedor, ILookup<int, Pessoa> pessoas, ILookup<string, ProdutoServico> produtosServicos)
        {
            var relacoes = new List<RelacaoProdutoFornecedor>();
            foreach (var relacaoProdutoFornecedor in relacoesProdutoFornecedor)
            {
                // Normalizes the code the same way ProdutoServico builds CodigoInterno, so "007"
                // becomes "7" and matches the lookup key.
                var codigoInterno = relacaoProdutoFornecedor.Codigo.All(char.IsDigit) ? relacaoProdutoFornecedor.Codigo.ToInt().ToString() : relacaoProdutoFornecedor.Codigo;
                // The supplier code is parsed to an int and used as the key into pessoas.
                var idFornecedor = pessoas[relacaoProdutoFornecedor.Cod_Fornecedor.ToInt()].FirstOrDefault()?.Id ?? 0;
                var idProduto = produtosServicos[codigoInterno].FirstOrDefault()?.Id ?? 0;
                // A zero id means no match, because ProdutoServico ids start at 1. Such rows are
                // skipped instead of producing an error.
                if (idFornecedor == 0 || idProduto == 0) continue;

                // The link keeps the source row's Id and not a new one.
                var relacaoProdutoFornecedorLista = new RelacaoProdutoFornecedor(
                    relacaoProdutoFornecedor.Id,
                    idFornecedor,
                    relacaoProdutoFornecedor.Cod_Item_Fornecedor,
                    idProduto
                );

                relacoes.Add(relacaoProdutoFornecedorLista);
            }

            return relacoes;
        }

        public IEnumerable<RelacaoProdutoFornecedor> Relacoes { get; }
    }
}
