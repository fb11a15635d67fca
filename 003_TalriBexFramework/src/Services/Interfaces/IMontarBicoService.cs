/*
 * Pairs an async call that yields Persistent<Bico> wrappers with one that saves them. The first
 * call's result fits the second call's parameter type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarBicoService
    {
        Task<IEnumerable<Persistent<Bico>>> MontarListaBicos();
        Task SalvarListaBicos(IEnumerable<Persistent<Bico>> bicos);
    }
}
