/*
 * Declares an async build of Persistent<Comissao> items and an async save of them. Because the
 * types match, the built list can be passed straight on.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarComissaoService
    {
        Task<IEnumerable<Persistent<Comissao>>> MontarListaComissoes();
        Task SalvarListaComissoes(IEnumerable<Persistent<Comissao>> comissoes);
    }
}
