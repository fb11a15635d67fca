/*
 * Contract for loading the numbering sequences of movements asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;

namespace TalriBex.ServiceDfe.Services.Interfaces
{
    public interface ISequenciaMovimentacaoService
    {
        Task<IEnumerable<MovimentacaoNumeracao>> ObterListaDeSequenciasMovimentacoes();
    }
}
