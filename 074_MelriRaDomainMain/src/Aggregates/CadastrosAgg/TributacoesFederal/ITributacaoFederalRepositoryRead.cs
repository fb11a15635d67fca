/*
 * Read-side TributacaoFederal repository that adds a query for the ObjectId references of IPI and
 * PIS/COFINS records in use.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal
{
    public interface ITributacaoFederalRepositoryRead : IRepositoryRead<TributacaoFederal>
    {
        IEnumerable<ObjectId> ObterReferenciasIpiPisCofinsEmUso();
    }
}
