/*
 * Contract for producing a list of TributacaoIPI records, each wrapped in Persistent, and for
 * saving such a list; both operations run asynchronously.
 */
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarTributacaoIpiService
    {
        Task<IEnumerable<Persistent<TributacaoIPI>>> MontarListaTributacoesIpi();
        Task SalvarListaTributacoesIpi(IEnumerable<Persistent<TributacaoIPI>> tributacoesIpi);
    }
}
