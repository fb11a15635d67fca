/*
 * Builds query filters for cheques by composing specification objects. Every method except the
 * last is an extension that wraps the incoming specification and a new predicate in an
 * AndSpecification, so chained calls narrow the result one condition at a time. The filters cover
 * date ranges, the repasse history, situation, referenced person, concrete subtype and referenced
 * parcels. PorParcelasReferencia is not an extension and returns a standalone specification that
 * the caller must combine itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques
{
    public static class ChequeSpecification
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Cheque> PorDataEmissao(this ISpecification<Cheque> spec, DateTime dataInicial, DateTime dataFinal)
        {
            // Both bounds are inclusive, and dataFinal is compared as given, without ToFinalDia.
            return new AndSpecification<Cheque>(spec, new DirectSpecification<Cheque>(x => x.Emissao >= dataInicial && x.Emissao <= dataFinal));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<T> PorDataPreDatado<T>(this ISpecification<T> spec, DateTime dataInicial, DateTime dataFinal)
            where T : Cheque
        {
            // Unlike PorDataEmissao, the upper bound goes through ToFinalDia before comparing, and
            // the lower bound is used as given.
            return new AndSpecification<T>(spec, new DirectSpecification<T>(x => x.PreDatado >= dataInicial && x.PreDatado <= dataFinal.ToFinalDia()));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Cheque> PorDataCompensado(this ISpecification<Cheque> spec, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<Cheque>(spec, new DirectSpecification<Cheque>(x => x.Compensacao >= dataInicial && x.Compensacao <= dataFinal.ToFinalDia()));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Cheque> PorDataDevolucao(this ISpecification<Cheque> spec, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<Cheque>(spec, new DirectSpecification<Cheque>(x => x.Devolucao >= dataInicial && x.Devolucao <= dataFinal.ToFinalDia()));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Cheque> PorDataHoraRepasse(this ISpecification<Cheque> spec, DateTime dataInicial, DateTime dataFinal)
        {
            // A cheque matches when at least one HistoricoChequeRepassado entry has its
            // DataRepasse in the inclusive range. Other history entry types are ignored, and
            // dataFinal is not passed through ToFinalDia.
            return new AndSpecification<Cheque>(spec, new DirectSpecification<Cheque>(x => x.HistoricosCheque.OfType<HistoricoChequeRepassado>().Any(y => y.DataRepasse >= dataInicial && y.DataRepasse <= dataFinal)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<T> PorSituacao<T>(this ISpecification<T> spec, SituacaoCheque situacao)
            where T : Cheque
        {
            // Both sides are cast to int, so the match is on the enum's numeric value.
            return new AndSpecification<T>(spec, new DirectSpecification<T>(x => (int)x.Situacao == (int)situacao));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Cheque> PorPessoaReferencia(this ISpecification<Cheque> spec, string pessoaReferencia)
        {
            // ObjectId.Parse runs inside the predicate, not when the specification is built, so a
            // malformed id string fails only when the filter is evaluated.
            return new AndSpecification<Cheque>(spec, new DirectSpecification<Cheque>(x => x.PessoaReferencia.Id.Equals(ObjectId.Parse(pessoaReferencia))));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Cheque> IsRecebido(this ISpecification<Cheque> spec)
        {
            return new AndSpecification<Cheque>(spec, new DirectSpecification<Cheque>(x => x is ChequeRecebido));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Cheque> IsEmitido(this ISpecification<Cheque> spec)
        {
            return new AndSpecification<Cheque>(spec, new DirectSpecification<Cheque>(x => x is ChequeEmitido));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<T> PorTipo<T, TTipo>(this ISpecification<T> spec)
            where T : Cheque
        {
            // TTipo has no constraint, so any type can be given; a type unrelated to T simply
            // matches nothing.
            return new AndSpecification<T>(spec, new DirectSpecification<T>(x => x is TTipo));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<T> NenhumaParcelaReferencia<T>(this ISpecification<T> spec)
            where T : Cheque
        {
            // This matches cheques whose ParcelasReferencia collection is empty.
            return new AndSpecification<T>(spec, new DirectSpecification<T>(x => !x.ParcelasReferencia.Any()));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<T> PorParcelasReferencia<T>(IEnumerable<ObjectId> parcelasReferencia)
            where T : Cheque
        {
            // A cheque matches when it shares at least one id with parcelasReferencia; a null
            // ParcelasReferencia is treated as no match.
            return new DirectSpecification<T>(x => x.ParcelasReferencia != null && x.ParcelasReferencia.Any(p => parcelasReferencia.Contains(p)));
        }
    }
}
