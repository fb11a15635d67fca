/*
 * Declares an awaitable build of Persistent<Inutilizacao> wrappers and an awaitable save. The save
 * takes the same sequence type the build returns.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarInutilizacaoService
    {
        Task<IEnumerable<Persistent<Inutilizacao>>> MontarListaInutilizacoes();
        Task SalvarListaInutilizacoes(IEnumerable<Persistent<Inutilizacao>> inutilizacoes);
    }
}
