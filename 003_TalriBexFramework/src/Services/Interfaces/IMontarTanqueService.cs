/*
 * Declares an async build of Persistent<Tanque> items, from the same domain namespace as Bico, and
 * an async save of that sequence.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarTanqueService
    {
        Task<IEnumerable<Persistent<Tanque>>> MontarListaTanques();
        Task SalvarListaTanques(IEnumerable<Persistent<Tanque>> tanques);
    }
}
