/*
 * Declares an async build of Persistent<Profissao> items and an async save. The build's output can
 * be passed to the save unchanged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Profissoes;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarProfissaoService
    {
        Task<IEnumerable<Persistent<Profissao>>> MontarListaProfissoes();
        Task SalvarListaProfissoes(IEnumerable<Persistent<Profissao>> profissoes);
    }
}
