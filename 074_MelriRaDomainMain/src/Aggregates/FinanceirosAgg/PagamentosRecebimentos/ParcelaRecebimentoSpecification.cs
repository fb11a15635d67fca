/*
 * Date-window filters for ParcelaRecebimento that mirror the ParcelaPagamento ones: each call
 * AND-combines the given specification with one predicate on Vencimento measured from
 * DateTime.Today. Forward windows run from just after midnight today up to and including a future
 * instant. Backward windows run from just after a past instant up to, but not including, midnight
 * today. Because each result is again an ISpecification<ParcelaRecebimento>, the methods can be
 * applied one after another in any order.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    public static class ParcelaRecebimentoSpecification
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ParcelaRecebimento> VenceHoje(this ISpecification<ParcelaRecebimento> specification)
        {
            // Equality with DateTime.Today means only a due date stored exactly at midnight of the
            // current day qualifies.
            return new AndSpecification<ParcelaRecebimento>(specification,
                new DirectSpecification<ParcelaRecebimento>(x => x.Vencimento == DateTime.Today));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ParcelaRecebimento> VencimentoProximoAno(this ISpecification<ParcelaRecebimento> specification)
        {
            // A due date at 10:00 today is greater than midnight today, so it falls into this
            // forward window even though today's midnight does not.
            return new AndSpecification<ParcelaRecebimento>(specification,
                new DirectSpecification<ParcelaRecebimento>(x => x.Vencimento > DateTime.Today && x.Vencimento <= DateTime.Today.AddYears(1)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ParcelaRecebimento> VencimentoProximos6Meses(this ISpecification<ParcelaRecebimento> specification)
        {
            // With today on the 31st of March, AddMonths(6) stops at the 30th of September, and a
            // due date on that day still matches.
            return new AndSpecification<ParcelaRecebimento>(specification,
                new DirectSpecification<ParcelaRecebimento>(x => x.Vencimento > DateTime.Today && x.Vencimento <= DateTime.Today.AddMonths(6)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ParcelaRecebimento> VencimentoProximos30Dias(this ISpecification<ParcelaRecebimento> specification)
        {
            // The window is thirty calendar days past today's midnight: from the 1st, the last
            // matching midnight is the 31st of a 31-day month.
            return new AndSpecification<ParcelaRecebimento>(specification,
                new DirectSpecification<ParcelaRecebimento>(x => x.Vencimento > DateTime.Today && x.Vencimento <= DateTime.Today.AddDays(30)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ParcelaRecebimento> VencimentoProximos10Dias(this ISpecification<ParcelaRecebimento> specification)
        {
            // Shares its lower bound with VencimentoProximos30Dias, so chaining the two keeps only
            // this narrower ten-day window.
            return new AndSpecification<ParcelaRecebimento>(specification,
                new DirectSpecification<ParcelaRecebimento>(x => x.Vencimento > DateTime.Today && x.Vencimento <= DateTime.Today.AddDays(10)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ParcelaRecebimento> VencimentoUltimo10Dias(this ISpecification<ParcelaRecebimento> specification)
        {
            // Every backward window ends strictly before midnight today, so nothing dated today is
            // ever included.
            return new AndSpecification<ParcelaRecebimento>(specification,
                new DirectSpecification<ParcelaRecebimento>(x => x.Vencimento > DateTime.Today.AddDays(-10) && x.Vencimento < DateTime.Today));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ParcelaRecebimento> VencimentoUltimo30Dias(this ISpecification<ParcelaRecebimento> specification)
        {
            // From the 31st, the lower bound is midnight on the 1st, which is itself excluded, so
            // the 2nd through the 30th match at midnight.
            return new AndSpecification<ParcelaRecebimento>(specification,
                new DirectSpecification<ParcelaRecebimento>(x => x.Vencimento > DateTime.Today.AddDays(-30) && x.Vencimento < DateTime.Today));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ParcelaRecebimento> VencimentoUltimo6Meses(this ISpecification<ParcelaRecebimento> specification)
        {
            // AddMonths(-6) also clamps the day: from the 31st of August the lower bound is the
            // last day of February.
            return new AndSpecification<ParcelaRecebimento>(specification,
                new DirectSpecification<ParcelaRecebimento>(x => x.Vencimento > DateTime.Today.AddMonths(-6) && x.Vencimento < DateTime.Today));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ParcelaRecebimento> VencimentoUltimoAno(this ISpecification<ParcelaRecebimento> specification)
        {
            // AddYears(-1) from the 29th of February lands on the 28th of February, and that
            // midnight is excluded by the strict comparison.
            return new AndSpecification<ParcelaRecebimento>(specification,
                new DirectSpecification<ParcelaRecebimento>(x => x.Vencimento > DateTime.Today.AddYears(-1) && x.Vencimento < DateTime.Today));
        }
    }
}
