/*
 * Extension methods that narrow an existing specification of IBS/CBS taxation (TributacaoIbsCbs)
 * or IS taxation (TributacaoIs) records, either by UF or by a non-contributor CST within a UF.
 * Each method wraps the incoming specification and one new condition in an AndSpecification, so
 * calls can be chained and every call adds one more filter. The two record types get the same pair
 * of filters.
 */
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria
{
    public static class TributacaoReformaTributariaSpecifications
    {
        public static ISpecification<TributacaoIbsCbs> PorUf(
            this ISpecification<TributacaoIbsCbs> specification,
            UF uf)
        {
            // UFs are compared by their CodigoIbge code rather than as objects, and the uf
            // argument is captured in the lambda, so it is read when the specification is
            // evaluated.
            var specificacaoPorUf = new DirectSpecification<TributacaoIbsCbs>(x => x.Uf.CodigoIbge == uf.CodigoIbge);
            return new AndSpecification<TributacaoIbsCbs>(specification,specificacaoPorUf);
        }
        public static ISpecification<TributacaoIbsCbs> PorNaoContribuinteCst(
            this ISpecification<TributacaoIbsCbs> specification, int cst, UF uf)
        {
            // Both tests must hold on the same UfsTributacao entry: an entry for another UF that
            // has this CST does not match. A record with no entries never matches.
            var specificacaoPorCst = new DirectSpecification<TributacaoIbsCbs>(x =>
                x.UfsTributacao.Any(y =>
                    y.Uf.CodigoIbge.Equals(uf.CodigoIbge) && y.NaoContribuinte.SituacaoTributaria.Codigo.Equals(cst)));
            return new AndSpecification<TributacaoIbsCbs>(specification,specificacaoPorCst);
        }


        public static ISpecification<TributacaoIs> PorUf(
            this ISpecification<TributacaoIs> specification,
            UF uf)
        {
            // Same UF filter as for TributacaoIbsCbs, comparing by CodigoIbge.
            var specificacaoPorUf = new DirectSpecification<TributacaoIs>(x => x.Uf.CodigoIbge == uf.CodigoIbge);
            return new AndSpecification<TributacaoIs>(specification,specificacaoPorUf);
        }
        public static ISpecification<TributacaoIs> PorNaoContribuinteCst(
            this ISpecification<TributacaoIs> specification, int cst, UF uf)
        {
            // Same per-entry rule as the IBS/CBS version: UF and CST are checked on one entry
            // together.
            var specificacaoPorCst = new DirectSpecification<TributacaoIs>(x =>
                x.UfsTributacao.Any(y =>
                    y.Uf.CodigoIbge.Equals(uf.CodigoIbge) && y.NaoContribuinte.SituacaoTributaria.Codigo.Equals(cst)));
            return new AndSpecification<TributacaoIs>(specification,specificacaoPorCst);
        }
    }

}
