/*
 * Contract for asynchronously fetching the voided NF-e number records as
 * MovimentacaoNfeInutilizada entries.
 */
using TalriBex.ServiceG5.Objects.Movimentacoes;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IInutilizacaoService
    {
        Task<IEnumerable<MovimentacaoNfeInutilizada>> ObterListaInutilizacoes();
    }
}
