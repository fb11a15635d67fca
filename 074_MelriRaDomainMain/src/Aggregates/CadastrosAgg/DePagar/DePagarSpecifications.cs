/*
 * Builds query specifications for DePagar: PorNaoSincronizado selects records with Sincronizado
 * false. The PorEmpresa extension narrows any specification to one company by ANDing an
 * EmpresaReferencia match.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.DePagar
{
    public static class DePagarSpecifications
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<DePagar> PorNaoSincronizado()
        {
            return new DirectSpecification<DePagar>(x => x.Sincronizado == false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<DePagar> PorEmpresa(this ISpecification<DePagar> specification, ObjectId empresaId)
        {
            return new AndSpecification<DePagar>(specification, new DirectSpecification<DePagar>(x => x.EmpresaReferencia.Equals(empresaId)));
        }
    }
}
