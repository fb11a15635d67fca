/*
 * Implements ISequenciaMovimentacaoAppService with no records: its one method returns an
 * already-completed task whose value is an empty SequenciaMovimentacaoConversao sequence, so
 * awaiting it never waits.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Movimentacoes;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Default
{
    public class SequenciaMovimentacaoDefaultAppService : ISequenciaMovimentacaoAppService
    {
        public Task<IEnumerable<SequenciaMovimentacaoConversao>> ObterListaSequenciasMovimentacoes()
        {
            return Task.FromResult(Enumerable.Empty<SequenciaMovimentacaoConversao>());
        }
    }
}
