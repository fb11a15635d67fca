/*
 * Declares an async build of Receita items, taken from the Sngpcs domain namespace, and an async
 * save of the same Persistent-wrapped sequence.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarReceitaService
    {
        Task<IEnumerable<Persistent<Receita>>> MontarListaReceitas();
        Task SalvarListaReceitas(IEnumerable<Persistent<Receita>> receitas);
    }
}
