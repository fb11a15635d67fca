/*
 * Contract for asynchronously fetching Marca objects, either with no arguments or for a given
 * sequence of Relacao values.
 */
using TalriBex.Dbf.Framework.Models;
using TalriBex.ServiceDbf.Objects.ProdutosEServicos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceDbf.Services.Interfaces {
    public interface IMarcaService {
        Task<IEnumerable<Marca>> ObterListaDeMarcas();
        Task<IEnumerable<Marca>> ObterListaDeMarcas(IEnumerable<Relacao> relacoes);
    }
}
