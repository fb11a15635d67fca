/*
 * Declares an async build of Persistent<Setor> wrappers and an async save that takes that same
 * sequence type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Setores;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarSetorService
    {
        Task<IEnumerable<Persistent<Setor>>> MontarListaSetores();
        Task SalvarListaSetores(IEnumerable<Persistent<Setor>> setores);
    }
}
