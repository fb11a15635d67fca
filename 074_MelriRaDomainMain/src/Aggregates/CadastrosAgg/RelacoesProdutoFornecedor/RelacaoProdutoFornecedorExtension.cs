/*
 * Builds a supplier relation from item rows when any exist, otherwise from the supplier alone, so
 * callers get one base type either way.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor
{
    public static class RelacaoProdutoFornecedorExtension
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RelacaoProdutoFornecedor Criar(this IEnumerable<ItemRelacaoProdutoServicoEmpresaFornecedor> itens,
            Pessoa fornecedor)
        {
            // A null sequence counts as empty, so it also takes the supplier-only path.
            if (HelperIEnumerable.ToListEmptyWhenNull(itens).Any())
            {
                return new RelacaoProdutoServicoEmpresaFornecedor(itens);
            }

            return new RelacaoProdutoFornecedor(fornecedor);
        }
    }
}
