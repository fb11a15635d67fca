/*
 * Gives read access to segmentation records through one unfiltered GetAll query.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes
{
    public interface ISegmentacaoRepositoryRead
    {
        IEnumerable<Segmentacao> GetAll();
    }
}
