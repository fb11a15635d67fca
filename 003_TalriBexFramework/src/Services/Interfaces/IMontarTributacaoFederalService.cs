/*
 * Pairs an async build with an async save for federal taxation. Both methods use
 * Persistent<TributacaoFederalPersistencia> rather than a type named TributacaoFederal, so the
 * built list feeds the save directly.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarTributacaoFederalService
    {
        Task<IEnumerable<Persistent<TributacaoFederalPersistencia>>> MontarListaTributacoesFederais();
        Task SalvarListaTributacoesFederais(IEnumerable<Persistent<TributacaoFederalPersistencia>> tributacoesFederais);
    }
}
