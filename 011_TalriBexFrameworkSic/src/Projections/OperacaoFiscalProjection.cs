/*
 * Derives fiscal operations from products by grouping them on CodigoCfop. It emits one
 * OperacaoFiscalConversao per distinct code, each with a sequential id.
 */
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais;
using TalriBex.ServicesSic.Objects.Produtos;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkSic.Projections
{
    public static class OperacaoFiscalProjection
    {
        /// <summary>
        /// Retorna a lista de operacoes fiscais convertidas para o modelo JSON.
        /// </summary>
        /// <param name="produtos"></param>
        /// <returns></returns>
        public static IEnumerable<OperacaoFiscalConversao> ProjectListModelAsConversao(this IEnumerable<Produto> produtos)
        {
            List<OperacaoFiscalConversao> operacoesFiscais = new List<OperacaoFiscalConversao>();
            // GroupBy keeps keys in the order they first appear. So codes A, B, A give two
            // operations: id 1 for A and id 2 for B. An empty product list gives an empty result.
            var grupoProdutos = produtos.GroupBy(produto => produto.CodigoCfop);
            int identificacaoSequencial = 1;

            foreach (var grupoProduto in grupoProdutos)
            {
                OperacaoFiscalConversao operacaoFiscal = new OperacaoFiscalConversao();
                operacaoFiscal.SetarOperacaoFiscal(identificacaoSequencial, grupoProduto.Key, true, true, true, true);

                operacoesFiscais.Add(operacaoFiscal);

                // The ids depend only on that order of appearance, not on the code values
                // themselves.
                identificacaoSequencial++;
            }

            return operacoesFiscais;
        }
    }
}
