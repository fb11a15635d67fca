/*
 * Extension methods that narrow an ISpecification<Hospedagem> one condition at a time. Each method
 * wraps the incoming specification and a new DirectSpecification built from a lambda in an
 * AndSpecification, so calls can be chained and each condition is joined to the ones added before
 * it. The methods share no state and need no order of calls. They filter on identity, room number,
 * reservation id, SituacaoQuarto codes, actual and forecast stay dates, guests and meal flags.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens
{
    /// <summary>
    /// Every method needs a starting specification to chain onto and returns a new AndSpecification
    /// rather than a bare condition.
    /// </summary>
    public static class HospedagemSpecifications
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorReferencia(this ISpecification<Hospedagem> specification, ObjectId referencia)
        {
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(x => x.Id == referencia));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorNumeroQuarto(this ISpecification<Hospedagem> specification, int numero)
        {
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(x => x.Quarto == numero));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorIdReservaHunit(this ISpecification<Hospedagem> specification, string idReservaHunit)
        {
            // Equals is called on the stored IdReservaHunit, so when the lambda is compiled and
            // run in memory, a Hospedagem whose IdReservaHunit is null makes this call throw.
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(x => x.IdReservaHunit.Equals(idReservaHunit)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorNumerosQuarto(this ISpecification<Hospedagem> specification, IEnumerable<int> ids)
        {
            // The lambda captures the ids sequence itself, and Contains runs only when the
            // specification is evaluated, so changes to ids made after this call still take
            // effect. An empty sequence matches no Hospedagem.
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(movimentacao => ids.Contains(movimentacao.Quarto)));
        }

        /// <summary>
        /// Accepts codes 1 and 2. Leaving out code 3 is the only difference from
        /// PorStatusOcupadoOrReservado.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorStatusReservado(this ISpecification<Hospedagem> specification)
        {
            /// 1 = Reservado, 2 = Ocupado, 3 = Auxiliar tornando quarto indisponível
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(x => (x.SituacaoQuarto.Codigo == 2 || x.SituacaoQuarto.Codigo == 1)));
        }

        /// <summary>
        /// Widens PorStatusReservado by also accepting code 3, giving the set {1, 2, 3}.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorStatusOcupadoOrReservado(this ISpecification<Hospedagem> specification)
        {
            /// 1 = Reservado, 2 = Ocupado, 3 = Auxiliar tornando quarto indisponível
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(x => (x.SituacaoQuarto.Codigo == 2 || x.SituacaoQuarto.Codigo == 1 || x.SituacaoQuarto.Codigo == 3)));
        }

        /// <summary>
        /// Only codes 5 and 7 are excluded, so code 6 and any code outside the listed ones count as
        /// active.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorStatusEmAtividade(this ISpecification<Hospedagem> specification)
        {
            /// 5 = Finalizado, 6 = Faturado, 7 = Cancelado
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(x => (x.SituacaoQuarto.Codigo != 7 && x.SituacaoQuarto.Codigo != 5)));
        }

        /// <summary>
        /// This is the exact complement of PorStatusEmAtividade: any code matches exactly one of
        /// the two, and code 6 falls on the active side.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorStatusFinalizado(this ISpecification<Hospedagem> specification)
        {
            /// 5 = Finalizado, 6 = Faturado, 7 = Cancelado
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(x => (x.SituacaoQuarto.Codigo == 7 || x.SituacaoQuarto.Codigo == 5)));
        }

        /// <summary>
        /// Plain equality with no range check, so a code that no stored SituacaoQuarto carries
        /// simply matches nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorStatus(this ISpecification<Hospedagem> specification, int situacaoQuarto)
        {
            /// 1 = Reservado, 2 = Ocupado, 3 = Auxiliar tornando quarto indisponível, 4 = Limpeza Pendente, 5 = Finalizado
            /// 6 = Faturado, 7 = Cancelado, 8 = Liberado, 9 = limpeza Prioritaria, 10 = Manutenção
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(x => x.SituacaoQuarto.Codigo == situacaoQuarto));
        }

        /// <summary>
        /// A Hospedagem matches if the window overlaps either its actual stay
        /// (DataInicialHospedagem to DataFinalHospedagem) or its forecast stay (PrevisaoCheckIn to
        /// PrevisaoCheckOut). Most comparisons are strict. For example, with a window from day 10
        /// to day 12, a stay from day 11 to day 15 matches through the second clause (11 &lt; 12
        /// and 12 &lt;= 15). A stay from day 12 to day 15 fails every clause, because merely
        /// touching the window's end does not count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorData(this ISpecification<Hospedagem> specification, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(x =>
                ((x.DataInicialHospedagem < dataInicial) && (dataInicial < x.DataFinalHospedagem))
                || ((x.DataInicialHospedagem < dataFinal) && (dataFinal <= x.DataFinalHospedagem))
                || ((dataInicial < x.DataInicialHospedagem) && (dataFinal > x.DataFinalHospedagem))
                || ((x.DataInicialHospedagem < dataFinal) && (dataInicial < x.DataFinalHospedagem))
                || ((x.PrevisaoCheckIn < dataInicial) && (dataInicial < x.PrevisaoCheckOut))
                || ((x.PrevisaoCheckIn < dataFinal) && (dataFinal <= x.PrevisaoCheckOut))
                || ((dataInicial < x.PrevisaoCheckIn) && (dataFinal > x.PrevisaoCheckOut))
                || ((x.PrevisaoCheckIn < dataFinal) && (dataInicial < x.PrevisaoCheckOut))));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorPeriodo(this ISpecification<Hospedagem> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // All bounds here are inclusive and PrevisaoCheckIn is not consulted. A Hospedagem
            // matches if its check-in, forecast check-out or actual check-out lies within the
            // window, or if its stay starts before the window and ends, by forecast or actual
            // date, after it. With a window from day 10 to day 12, a check-in on day 12 matches
            // here, although PorData rejects the same stay.
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(x =>
                (x.DataInicialHospedagem >= dataInicial && x.DataInicialHospedagem <= dataFinal)
                || (x.PrevisaoCheckOut >= dataInicial && x.PrevisaoCheckOut <= dataFinal)
                || (x.DataFinalHospedagem >= dataInicial && x.DataFinalHospedagem <= dataFinal)
                || (x.DataInicialHospedagem < dataInicial && x.PrevisaoCheckOut > dataFinal)
                || (x.DataInicialHospedagem < dataInicial && x.DataFinalHospedagem > dataFinal)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorDataCheckIn(this ISpecification<Hospedagem> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // Both bounds are strict, so a check-in exactly at dataInicial or dataFinal is
            // excluded. With a window from day 10 to day 12, only a check-in on day 11 passes.
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(x => (x.DataInicialHospedagem > dataInicial && x.DataInicialHospedagem < dataFinal)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorDataCheckOutMenorQue(this ISpecification<Hospedagem> specification, DateTime data)
        {
            // The comparison is inclusive. Chaining this with PorDataCheckOutMaiorQue using the
            // same date leaves only check-outs at exactly that instant.
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(x => (x.DataFinalHospedagem <= data)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorDataCheckOutMaiorQue(this ISpecification<Hospedagem> specification, DateTime data)
        {
            // Also inclusive, so a check-out equal to data matches both this method and
            // PorDataCheckOutMenorQue.
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(x => (x.DataFinalHospedagem >= data)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorDataCheckOut(this ISpecification<Hospedagem> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // Strict on both ends, like PorDataCheckIn, and it reads only the actual
            // DataFinalHospedagem, never the forecast check-out.
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(x => (x.DataFinalHospedagem > dataInicial && x.DataFinalHospedagem < dataFinal)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorDataPrevisaoCheckIn(this ISpecification<Hospedagem> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // Same strict-window test as PorDataCheckIn, but applied to the forecast check-in
            // date.
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(x => (x.PrevisaoCheckIn > dataInicial && x.PrevisaoCheckIn < dataFinal)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorDataPrevisaoCheckOut(this ISpecification<Hospedagem> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // Same strict-window test applied to PrevisaoCheckOut. A record whose only check-out
            // is the actual date is not matched unless its forecast also lies inside the window.
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(x => (x.PrevisaoCheckOut > dataInicial && x.PrevisaoCheckOut < dataFinal)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorDataCheckOutPrevisaoCheckOut(this ISpecification<Hospedagem> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // Combines the two checks above with OR: a Hospedagem matches if either its forecast
            // check-out or its actual check-out lies strictly inside the window.
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(x => (x.PrevisaoCheckOut > dataInicial && x.PrevisaoCheckOut < dataFinal) || (x.DataFinalHospedagem > dataInicial && x.DataFinalHospedagem < dataFinal)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorPessoa(this ISpecification<Hospedagem> specification, string pessoaReferencia)
        {
            // Any returns false for an empty Hospedes collection, so a Hospedagem with no guests
            // never matches. Equals is called on each guest's PessoaReferencia.
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(x => x.Hospedes.Any(y => y.PessoaReferencia.Equals(pessoaReferencia))));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorHospedagemQuePossuiRefeicao(this ISpecification<Hospedagem> specification)
        {
            // One true flag among Cafe, Almoco and Janta is enough; a Hospedagem with all three
            // false is excluded.
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(x => x.Cafe || x.Almoco || x.Janta));
        }

        /// <summary>
        /// Groups the two cleaning states, so a room matches whether its cleaning is pending or
        /// prioritised.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorStatusLimpeza(this ISpecification<Hospedagem> specification)
        {
            /// 4 = Limpeza Pendente, 9 = limpeza Prioritaria
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(x => (x.SituacaoQuarto.Codigo == 9 || x.SituacaoQuarto.Codigo == 4)));
        }

        /// <summary>
        /// Matches codes 8 and 10 together, so the result mixes released rooms with rooms under
        /// maintenance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Hospedagem> PorStatusManutencao(this ISpecification<Hospedagem> specification)
        {
            /// 8 = Liberado, 10 = Manutenção
            return new AndSpecification<Hospedagem>(specification, new DirectSpecification<Hospedagem>(x => (x.SituacaoQuarto.Codigo == 10 || x.SituacaoQuarto.Codigo == 8)));
        }
    }
}
