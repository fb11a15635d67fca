/*
 * Declares an async build of TributacaoEstadual entries in Persistent wrappers and an async save.
 * The save accepts exactly the sequence type the build returns.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarTributacaoEstadualService
    {
        Task<IEnumerable<Persistent<TributacaoEstadual>>> MontarListaTributacoesEstaduais();
        Task SalvarListaTributacoesEstaduais(IEnumerable<Persistent<TributacaoEstadual>> tributacoesEstaduais);
    }
}
