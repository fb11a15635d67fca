/*
 * Read-side queries over PAF-ECF records: specification-based lookups for any class entity keyed
 * by ObjectId, an existence check, a numbering validity check, whether the fiscal day is closed
 * for an ECF manufacturing number, and an async search.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf
{
    public interface IRegistroPafEcfRepositoryRead
    {
        Boolean NumeroRegistroPafEcfValido();
        /// <summary>
        /// ObterRegistrosPafEcf returns every match for the specification, while
        /// ObterRegistroPafEcf returns one entity.
        /// </summary>
        IEnumerable<T> ObterRegistrosPafEcf<T>(ISpecification<T> specification) where T : class, IEntity<ObjectId>;
        T ObterRegistroPafEcf<T>(ISpecification<T> specification) where T : class, IEntity<ObjectId>;
        Boolean PossuiRegistro(ISpecification<RegistroPafEcf> specification);
        Boolean JornadaFiscalFechada(String numeroFabricacaoEcf);
        Task<IEnumerable<RegistroPafEcf>> FindAsync(ISpecification<RegistroPafEcf> specification);
    }
}
