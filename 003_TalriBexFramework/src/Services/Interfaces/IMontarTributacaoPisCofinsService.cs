/*
 * Pairs an asynchronous builder of Persistent<TributacaoPISCOFINS> items with a saver taking the
 * same element type, so a built list can be passed straight to saving.
 */
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarTributacaoPisCofinsService
    {
        Task<IEnumerable<Persistent<TributacaoPISCOFINS>>> MontarListaTributacoesPisCofins();
        Task SalvarListaTributacoesPisCofins(IEnumerable<Persistent<TributacaoPISCOFINS>> tributacoesPisCofins);
    }
}
