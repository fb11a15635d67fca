/*
 * Declares an async build and an async save for SequenciaMovimentacao. Instead of the plain
 * Persistent wrapper, both methods use PersistentSequenciaMovimentacao, so the built sequence can
 * be handed directly to the save.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Movimentacoes.Persistents;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarSequenciaMovimentacaoService
    {
        Task<IEnumerable<PersistentSequenciaMovimentacao<SequenciaMovimentacao>>> MontarListaSequenciasMovimentacao();

        Task SalvarListaSequenciasMovimentacao(
            IEnumerable<PersistentSequenciaMovimentacao<SequenciaMovimentacao>> sequencias);
    }
}
