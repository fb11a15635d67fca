/*
 * Contract for loading the CFOP records asynchronously as TCfop objects.
 */
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServicesNorronor.Services.Interfaces
{
    public interface ICfopService
    {
        Task<IEnumerable<TCfop>> ObterListaDeCfops();
    }
}
