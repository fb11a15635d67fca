/*
 * Asynchronous contract that loads movement sequences, returned as ModNotas records.
 */
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services.Interfaces
{
    public interface ISequenciaMovimentacaoService
    {
        Task<IEnumerable<ModNotas>> ObterListaDeSequenciasMovimentacoes();
    }
}
