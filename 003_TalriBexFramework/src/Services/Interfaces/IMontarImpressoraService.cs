/*
 * Declares an async build of Persistent<Impressora> wrappers and an async save that takes the same
 * sequence type the build returns.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarImpressoraService
    {
        Task<IEnumerable<Persistent<Impressora>>> MontarListaImpressoras();
        Task SalvarListaImpressoras(IEnumerable<Persistent<Impressora>> impressoras);
    }
}
