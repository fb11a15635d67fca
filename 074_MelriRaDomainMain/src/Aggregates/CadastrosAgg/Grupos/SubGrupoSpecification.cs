/*
 * VersaoMaior ANDs an existing SubGrupo specification with Versao greater than the given value, so
 * only entities with a later version match both.
 */
using System;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos
{
    public static class SubGrupoSpecification
    {
        public static ISpecification<SubGrupo> VersaoMaior(this ISpecification<SubGrupo> specification, TimeSpan versao)
        {
            return new AndSpecification<SubGrupo>(specification, new DirectSpecification<SubGrupo>(x => x.Versao > versao));
        }      
    }
}
