using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.IxdeTor.Services.Interfaces
{
    /// <summary>
    /// Interface de serviços de numeração de movimentações. Responsável por ações dos dados com o banco de dados.
    /// </summary>
    public interface ISequenciaMovimentacaoService
    {
        /// <summary>
        /// Retorna a lista de sequências de movimentações.
        /// </summary>
        Task<IEnumerable<MovimentacaoNumeracao>> ObterListaDeSequenciasMovimentacoes();
    }
}
