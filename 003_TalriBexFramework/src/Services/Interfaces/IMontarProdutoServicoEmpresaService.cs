/*
 * Builds and saves ProdutoServicoEmpresa lists in two separate streams: one for components, and
 * one for the products and services themselves. Both streams carry items in the
 * PersistentProdutoServicoEmpresa wrapper.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Persistents;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarProdutoServicoEmpresaService
    {
        /// <summary>
        /// All four methods share one element type. A list from either Montar call therefore
        /// type-checks against either Salvar call, and the compiler cannot flag a components list
        /// passed to the products save or the reverse.
        /// </summary>
        Task<IEnumerable<PersistentProdutoServicoEmpresa<ProdutoServicoEmpresa>>> MontarListaComponentesProdutosEServicosEmpresa();
        Task<IEnumerable<PersistentProdutoServicoEmpresa<ProdutoServicoEmpresa>>> MontarListaProdutosEServicosEmpresa();

        Task SalvarListaComponentesProdutosServicosEmpresa(
            IEnumerable<PersistentProdutoServicoEmpresa<ProdutoServicoEmpresa>> produtosServicosEmpresa);
        Task SalvarListaProdutosEServicosEmpresa(
            IEnumerable<PersistentProdutoServicoEmpresa<ProdutoServicoEmpresa>> produtosServicosEmpresa);
    }
}
