/*
 * Declares one asynchronous query that returns a sequence of PIS/COFINS taxation conversion
 * records; implementations supply the data source.
 */
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface ITributacaoPisCofinsAppService
    {
        Task<IEnumerable<TributacaoPisCofinsConversao>> ObterListaDeTributacoesPisCofins();
    }
}
