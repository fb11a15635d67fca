/*
 * Contract for asynchronously fetching the movement numbering sequences as MovimentacaoNumeracao
 * records.
 */
using TalriBex.ServiceG5.Objects.Movimentacoes;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface ISequenciaMovimentacaoService
    {
        Task<IEnumerable<MovimentacaoNumeracao>> ObterListaDeSequenciasMovimentacoes();
    }
}
