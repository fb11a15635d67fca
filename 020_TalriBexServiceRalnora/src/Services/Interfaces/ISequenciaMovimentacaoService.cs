/*
 * Contract for asynchronously loading movement numbering sequences as Numeracao records, with no
 * parameters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;

namespace TalriBex.ServiceRalnora.Services.Interfaces
{
    public interface ISequenciaMovimentacaoService
    {
        Task<IEnumerable<Numeracao>> ObterListaDeSequenciasMovimentacoes();
    }
}
