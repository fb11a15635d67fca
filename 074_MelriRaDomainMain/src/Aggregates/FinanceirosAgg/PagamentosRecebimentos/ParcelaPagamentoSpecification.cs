/*
 * Extension methods that narrow an existing ISpecification<ParcelaPagamento> by due date. Each
 * method wraps the incoming specification and a new DirectSpecification on Vencimento in an
 * AndSpecification, so calls chain and every added window restricts the result further. All bounds
 * are taken from DateTime.Today, which is midnight of the current local day.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    public static class ParcelaPagamentoSpecification
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ParcelaPagamento> VenceHoje(this ISpecification<ParcelaPagamento> specification)
        {
            // Matches only a Vencimento equal to midnight today, so a value that carries a time of
            // day is not selected. Chaining this with any window below gives an empty result,
            // because every window excludes that instant.
            return new AndSpecification<ParcelaPagamento>(specification,
                new DirectSpecification<ParcelaPagamento>(x => x.Vencimento == DateTime.Today));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ParcelaPagamento> VencimentoProximoAno(this ISpecification<ParcelaPagamento> specification)
        {
            // The lower bound is exclusive and the upper inclusive. From the 29th of February,
            // AddYears(1) gives the 28th of February, and a due date on that day still matches.
            return new AndSpecification<ParcelaPagamento>(specification,
                new DirectSpecification<ParcelaPagamento>(x => x.Vencimento > DateTime.Today && x.Vencimento <= DateTime.Today.AddYears(1)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ParcelaPagamento> VencimentoProximos6Meses(this ISpecification<ParcelaPagamento> specification)
        {
            // AddMonths clamps to the length of the target month, so from the 31st of August the
            // window ends on the last day of February.
            return new AndSpecification<ParcelaPagamento>(specification,
                new DirectSpecification<ParcelaPagamento>(x => x.Vencimento > DateTime.Today && x.Vencimento <= DateTime.Today.AddMonths(6)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ParcelaPagamento> VencimentoProximos30Dias(this ISpecification<ParcelaPagamento> specification)
        {
            return new AndSpecification<ParcelaPagamento>(specification,
                new DirectSpecification<ParcelaPagamento>(x => x.Vencimento > DateTime.Today && x.Vencimento <= DateTime.Today.AddDays(30)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ParcelaPagamento> VencimentoProximos10Dias(this ISpecification<ParcelaPagamento> specification)
        {
            // If today is the 5th, due dates after midnight on the 5th up to midnight on the 15th
            // match.
            return new AndSpecification<ParcelaPagamento>(specification,
                new DirectSpecification<ParcelaPagamento>(x => x.Vencimento > DateTime.Today && x.Vencimento <= DateTime.Today.AddDays(10)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ParcelaPagamento> VencimentoUltimo10Dias(this ISpecification<ParcelaPagamento> specification)
        {
            // Both ends are exclusive. If today is the 15th, midnight on the 5th fails the lower
            // test and anything dated the 15th fails the upper one, so midnight on the 6th through
            // the 14th match.
            return new AndSpecification<ParcelaPagamento>(specification,
                new DirectSpecification<ParcelaPagamento>(x => x.Vencimento > DateTime.Today.AddDays(-10) && x.Vencimento < DateTime.Today));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ParcelaPagamento> VencimentoUltimo30Dias(this ISpecification<ParcelaPagamento> specification)
        {
            return new AndSpecification<ParcelaPagamento>(specification,
                new DirectSpecification<ParcelaPagamento>(x => x.Vencimento > DateTime.Today.AddDays(-30) && x.Vencimento < DateTime.Today));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ParcelaPagamento> VencimentoUltimo6Meses(this ISpecification<ParcelaPagamento> specification)
        {
            return new AndSpecification<ParcelaPagamento>(specification,
                new DirectSpecification<ParcelaPagamento>(x => x.Vencimento > DateTime.Today.AddMonths(-6) && x.Vencimento < DateTime.Today));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ParcelaPagamento> VencimentoUltimoAno(this ISpecification<ParcelaPagamento> specification)
        {
            // Unlike VencimentoProximoAno, the boundary day is not matched here, because the lower
            // comparison is strict.
            return new AndSpecification<ParcelaPagamento>(specification,
                new DirectSpecification<ParcelaPagamento>(x => x.Vencimento > DateTime.Today.AddYears(-1) && x.Vencimento < DateTime.Today));
        }
    }
}
