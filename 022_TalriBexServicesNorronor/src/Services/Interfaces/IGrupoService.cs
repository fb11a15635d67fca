/*
 * Contract for loading the stock group records asynchronously.
 */
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServicesNorronor.Services.Interfaces
{
    public interface IGrupoService
    {
        Task<IEnumerable<TGrupoEstoque>> ObterListaDeGrupos();
    }
}
