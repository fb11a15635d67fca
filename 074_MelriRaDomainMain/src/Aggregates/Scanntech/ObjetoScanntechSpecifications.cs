/*
 * Builds composable query filters over ObjetoScanntechBase records, using the data layer's
 * ISpecification types. Two static factories can start a chain. Each extension method wraps the
 * incoming specification in an AndSpecification with one new predicate, so calls can be chained in
 * any order and every added condition must hold. Several filters cast each record to
 * MovimentacaoSincronizacaoScanntech, so they assume the set holds only that subtype. The
 * inclusion-date filter compares record Ids rather than a date field, because a MongoDB ObjectId
 * begins with its creation timestamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.Scanntech
{
    public static class ObjetoScanntechSpecifications
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ObjetoScanntechBase> PorNaoSincronizado()
        {
            // Starting point for a chain that keeps only records whose Sincronizado flag is false;
            // the extension overload below adds the same test to an existing chain.
            return new DirectSpecification<ObjetoScanntechBase>(x => x.Sincronizado == false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ObjetoScanntechBase> PorTipo<T>(this ISpecification<ObjetoScanntechBase> specification)
        {
            // Narrows the chain by runtime type. For example,
            // PorTipo<MovimentacaoSincronizacaoScanntech>() keeps records of that type and of any
            // type derived from it.
            return new AndSpecification<ObjetoScanntechBase>(specification, PorTipoSpecification<T>());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ISpecification<ObjetoScanntechBase> PorTipoSpecification<T>()
        {
            ParameterExpression parameter = Expression.Parameter(typeof(ObjetoScanntechBase), "x");

            // Expression.TypeIs builds the predicate x is T over a parameter named x, giving an
            // expression tree the specification can carry rather than a compiled delegate.
            return new DirectSpecification<ObjetoScanntechBase>(Expression.Lambda<Func<ObjetoScanntechBase, bool>>(Expression.TypeIs(parameter, typeof(T)), parameter));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ObjetoScanntechBase> PorEmpresa(ObjectId idEmpresa)
        {
            // Standalone starting filter that matches EmpresaReferencia against idEmpresa; the
            // overload below appends the same test to an existing chain.
            return new DirectSpecification<ObjetoScanntechBase>(x => x.EmpresaReferencia.Equals( idEmpresa));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ObjetoScanntechBase> PorEmpresa(this ISpecification<ObjetoScanntechBase> specification, ObjectId empresaId)
        {
            return new AndSpecification<ObjetoScanntechBase>(specification, new DirectSpecification<ObjetoScanntechBase>(x => x.EmpresaReferencia.Equals(empresaId)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ObjetoScanntechBase> PorNaoSincronizado(this ISpecification<ObjetoScanntechBase> specification)
        {
            return new AndSpecification<ObjetoScanntechBase>(specification, new DirectSpecification<ObjetoScanntechBase>(x => x.Sincronizado == false));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ObjetoScanntechBase> PorMensagemErroVazia(this ISpecification<ObjetoScanntechBase> specification)
        {
            // string.IsNullOrEmpty treats null and "" alike, so for any record exactly one of this
            // filter and PorMensagemErroPreenchida holds.
            return new AndSpecification<ObjetoScanntechBase>(specification, new DirectSpecification<ObjetoScanntechBase>(x => string.IsNullOrEmpty(x.MensagemErro)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ObjetoScanntechBase> PorMensagemErroPreenchida(this ISpecification<ObjetoScanntechBase> specification)
        {
            return new AndSpecification<ObjetoScanntechBase>(specification, new DirectSpecification<ObjetoScanntechBase>(x => !string.IsNullOrEmpty(x.MensagemErro)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ObjetoScanntechBase> PorReferencia(this ISpecification<ObjetoScanntechBase> specification, ObjectId movimentacaoId)
        {
            // Filters by the Referencia of a movement record and assumes every record in the set
            // is a MovimentacaoSincronizacaoScanntech.
            return new AndSpecification<ObjetoScanntechBase>(specification, new DirectSpecification<ObjetoScanntechBase>(x => ((MovimentacaoSincronizacaoScanntech)x).Referencia.Equals(movimentacaoId)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ObjetoScanntechBase> PorCancelada(this ISpecification<ObjetoScanntechBase> specification)
        {
            // Cancelada is read after the same cast; PorNaoCancelada below is its exact negation.
            return new AndSpecification<ObjetoScanntechBase>(specification, new DirectSpecification<ObjetoScanntechBase>(x => ((MovimentacaoSincronizacaoScanntech)x).Cancelada));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ObjetoScanntechBase> PorNaoCancelada(this ISpecification<ObjetoScanntechBase> specification)
        {
            return new AndSpecification<ObjetoScanntechBase>(specification, new DirectSpecification<ObjetoScanntechBase>(x => !((MovimentacaoSincronizacaoScanntech)x).Cancelada));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ObjetoScanntechBase> PorDataInclusao(this ISpecification<ObjetoScanntechBase> specification, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<ObjetoScanntechBase>(specification, PorDataInclusaoSpecification(dataInicial, dataFinal));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ObjetoScanntechBase> PorReferencias(this ISpecification<ObjetoScanntechBase> specification, IEnumerable<ObjectId> referencias)
        {
            // The referencias sequence is captured by the expression and enumerated only when the
            // predicate is evaluated. An empty sequence matches no record.
            return new AndSpecification<ObjetoScanntechBase>(specification, new DirectSpecification<ObjetoScanntechBase>(x => referencias.Contains(((MovimentacaoSincronizacaoScanntech)x).Referencia)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ISpecification<ObjetoScanntechBase> PorDataInclusaoSpecification(DateTime dataInicial, DateTime dataFinal)
        {
            // Truncating to Date widens the start to midnight. For example, a dataInicial of 10:30
            // still includes records created at 08:00 that day.
            var idInicial = ObjectId.GenerateNewId(dataInicial.Date);
            // The upper Id is built from what ToFinalDia returns for dataFinal, so the range
            // reaches past the time of day that was passed in.
            var idFinal = ObjectId.GenerateNewId(dataFinal.ToFinalDia());

            // ObjectId comparison orders first by the embedded timestamp, so these two bounds
            // select records by creation time within the computed range, inclusive at both ends.
            ISpecification<ObjetoScanntechBase> dataInicialMaiorQueInicial = new DirectSpecification<ObjetoScanntechBase>(s => s.Id >= idInicial);
            ISpecification<ObjetoScanntechBase> dataFinalMenorQueFinal = new DirectSpecification<ObjetoScanntechBase>(s => s.Id <= idFinal);

            return new AndSpecification<ObjetoScanntechBase>(dataInicialMaiorQueInicial, dataFinalMenorQueFinal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ObjetoScanntechBase> PorData(this ISpecification<ObjetoScanntechBase> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // Unlike PorDataInclusao and PorDataIgual, this compares the Data field with the given
            // values as they are, with no rounding to a day. For example, a dataFinal at midnight
            // excludes records later that same day.
            return new AndSpecification<ObjetoScanntechBase>(specification, PorDataSpecification(dataInicial, dataFinal));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ObjetoScanntechBase> PorDataIgual(this ISpecification<ObjetoScanntechBase> specification, DateTime data)
        {
            // Covers one whole calendar day of Data, from midnight of data through
            // ToFinalDia(data), with both bounds inclusive.
            return new AndSpecification<ObjetoScanntechBase>(specification, new DirectSpecification<ObjetoScanntechBase>(x => x.Data >= data.Date && x.Data <= data.ToFinalDia()));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ISpecification<ObjetoScanntechBase> PorDataSpecification(DateTime dataInicial, DateTime dataFinal)
        {
            // Both bounds are inclusive, so a record whose Data equals dataInicial or dataFinal is
            // kept.
            ISpecification<ObjetoScanntechBase> dataInicialMaiorQueInicial = new DirectSpecification<ObjetoScanntechBase>(s => s.Data >= dataInicial);
            ISpecification<ObjetoScanntechBase> dataFinalMenorQueFinal = new DirectSpecification<ObjetoScanntechBase>(s => s.Data <= dataFinal);

            return new AndSpecification<ObjetoScanntechBase>(dataInicialMaiorQueInicial, dataFinalMenorQueFinal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<ObjetoScanntechBase> PorNumeroPdv(this ISpecification<ObjetoScanntechBase> specification,int numeroPdv)
        {
            // Requires an exact match on NumeroPdv.
            return new AndSpecification<ObjetoScanntechBase>(specification,new DirectSpecification<ObjetoScanntechBase>(s => s.NumeroPdv.Equals(numeroPdv)));
        }
    }
}
