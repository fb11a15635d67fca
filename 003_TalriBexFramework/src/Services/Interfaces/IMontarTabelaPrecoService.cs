/*
 * Pairs an async build of TabelaPreco entries in Persistent wrappers with an async save. The
 * build's result matches the save's parameter exactly.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarTabelaPrecoService
    {
        Task<IEnumerable<Persistent<TabelaPreco>>> MontarListaTabelasPreco();
        Task SalvarListaTabelasPreco(IEnumerable<Persistent<TabelaPreco>> tabelasPreco);
    }
}
