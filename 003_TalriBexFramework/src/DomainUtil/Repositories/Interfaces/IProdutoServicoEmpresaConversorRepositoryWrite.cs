/*
 * Declares write operations for company products and services: a synchronous delete of everything,
 * an asynchronous batch add and an asynchronous stock update, with no call order fixed here.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.DomainUtil.Repositories.Interfaces
{
    public interface IProdutoServicoEmpresaConversorRepositoryWrite
    {
        void DeleteAll();

        Task AddAsync(IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa);

        Task AtualizarEstoquesAsync();
    }
}
