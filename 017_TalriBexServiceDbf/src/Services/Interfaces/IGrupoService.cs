/*
 * Contract for asynchronously fetching GrupoCompleto objects, either with no arguments or for a
 * given sequence of Relacao values.
 */
using TalriBex.Dbf.Framework.Models;
using TalriBex.ServiceDbf.Objects.ProdutosEServicos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceDbf.Services.Interfaces {
    public interface IGrupoService {
        Task<IEnumerable<GrupoCompleto>> ObterListaDeGrupos();
        Task<IEnumerable<GrupoCompleto>> ObterListaDeGrupos(IEnumerable<Relacao> relacoes);
    }
}
