/*
 * Declares an asynchronous call returning a SequenciaMovimentacaoConversao sequence; the default
 * here returns an empty one.
 */
using TalriBex.Framework.Models.Movimentacoes;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface ISequenciaMovimentacaoAppService
    {
        Task<IEnumerable<SequenciaMovimentacaoConversao>> ObterListaSequenciasMovimentacoes();
    }
}
