/*
 * Declares an async build of Persistent<Pessoa> wrappers and an async save that accepts that same
 * wrapped sequence.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarPessoaService
    {
        Task<IEnumerable<Persistent<Pessoa>>> MontarListaPessoas();
        Task SalvarListaPessoas(IEnumerable<Persistent<Pessoa>> pessoas);
    }
}
