/*
 * Asynchronous contract that loads the list of product groups.
 */
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services.Interfaces
{
    public interface IGrupoService
    {
        Task<IEnumerable<Grupos_Novos>> ObterListaDeGrupos();
    }
}
