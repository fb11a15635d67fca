/*
 * Declares an async build of FatorConversao entries in Persistent wrappers and an async save that
 * accepts the same wrapped sequence.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarFatorConversaoService
    {
        Task<IEnumerable<Persistent<FatorConversao>>> MontarListaFatoresConversao();

        Task SalvarListaFatoresConversao(
            IEnumerable<Persistent<FatorConversao>> fatoresConversao);
    }
}
