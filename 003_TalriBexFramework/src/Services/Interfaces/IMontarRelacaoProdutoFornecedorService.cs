/*
 * Pairs an async build of ItemRelacaoProdutoServicoEmpresaFornecedor entries with an async save.
 * Both methods are named for product-supplier relations, and the build's Persistent-wrapped result
 * has exactly the type the save expects.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarRelacaoProdutoFornecedorService
    {
        Task<IEnumerable<Persistent<ItemRelacaoProdutoServicoEmpresaFornecedor>>> MontarListaRelacaoProdutoFornecedor();
        Task SalvarListaRelacaoProdutoFornecedor(
            IEnumerable<Persistent<ItemRelacaoProdutoServicoEmpresaFornecedor>> relacoesProdutoFornecedor);
    }
}
