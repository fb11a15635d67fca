/*
 * Query filters for event records, composed as specifications. PorEmpresa picks the company filter
 * and PorNaoDisparado narrows any specification to events not yet fired, as in
 * PorEmpresa(id).PorNaoDisparado().
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.DispararEventosAgg
{
    public static class ObjetoDispararEventoSpecification
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ObjetoDispararEvento> PorEmpresa(ObjectId empresaReferencia)
        {
            // An empty company id means no company filter: TrueSpecification matches every record.
            return empresaReferencia == ObjectId.Empty
                ? new TrueSpecification<ObjetoDispararEvento>()
                : new DirectSpecification<ObjetoDispararEvento>(x => x.EmpresaReferencia.Equals(empresaReferencia));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ObjetoDispararEvento> PorNaoDisparado(this ISpecification<ObjetoDispararEvento> specification)
        {
            // The incoming specification is ANDed here, so the result keeps its filter and adds
            // Disparado == false.
            return new AndSpecification<ObjetoDispararEvento>(specification, new DirectSpecification<ObjetoDispararEvento>(x => x.Disparado == false));
        }
    }
}
