/*
 * Declares an async build of Persistent<Kit> items and an async save that accepts the same
 * sequence type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarKitService
    {
        Task<IEnumerable<Persistent<Kit>>> MontarListaKits();
        Task SalvarListaKits(IEnumerable<Persistent<Kit>> kits);
    }
}
