/*
 * Extension methods that narrow a TributacaoEstadual specification by AND-ing it with one more
 * predicate, so filters can be chained, as in spec.PorUf(uf).PorNaoContribuinteCst(cst, uf).
 */
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual
{
    public static class TributacaoEstadualSpecifications
    {
        public static ISpecification<TributacaoEstadual> PorUf(this ISpecification<TributacaoEstadual> specification, UF uf)
        {
            return new AndSpecification<TributacaoEstadual>(specification, new DirectSpecification<TributacaoEstadual>(x =>
                    x.Uf.CodigoIbge == uf.CodigoIbge));
        }

        public static ISpecification<TributacaoEstadual> PorNaoContribuinteCst(this ISpecification<TributacaoEstadual> specification, int cst, UF uf)
        {
            // Matches when at least one UF entry has both the given UF's IBGE code and a
            // non-contributor CST code equal to cst. Both conditions must hold on the same entry.
            return new AndSpecification<TributacaoEstadual>(specification, new DirectSpecification<TributacaoEstadual>(x =>
                    x.UfsTributacao.Any(y => y.Uf.CodigoIbge.Equals(uf.CodigoIbge) && y.NaoContribuinte.SituacaoTributaria.Codigo.Equals(cst))));
        }
    }
}
