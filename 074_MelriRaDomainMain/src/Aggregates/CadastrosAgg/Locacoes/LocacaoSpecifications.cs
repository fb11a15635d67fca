/*
 * Static extension methods narrow an existing Locacao specification by ANDing it with one more
 * predicate, so calls can be chained (for example spec.PorStatus(1).PorObjeto(x)) and each link
 * adds a condition. Every method returns a new AndSpecification and leaves the incoming
 * specification untouched. Status filters compare SituacaoLocacao.Codigo against fixed codes, date
 * filters compare DataInicialLocacao or DataFinalLocacao against the given bounds, and PorPessoa
 * adds its filter only when a reference is supplied.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using System.Runtime.CompilerServices;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Locacoes
{
    public static class LocacaoSpecifications
    {
        [MethodImpl(MethodImplOptions.NoInlining)] public static ISpecification<Locacao> PorStatusReservado(this ISpecification<Locacao> specification) => new AndSpecification<Locacao>(specification, new DirectSpecification<Locacao>(x => x.SituacaoLocacao.Codigo == 1));
        [MethodImpl(MethodImplOptions.NoInlining)] public static ISpecification<Locacao> PorStatusOcupadoOrReservado(this ISpecification<Locacao> specification) => new AndSpecification<Locacao>(specification, new DirectSpecification<Locacao>(x => x.SituacaoLocacao.Codigo == 1 || x.SituacaoLocacao.Codigo == 2));
        /// <summary>
        /// Complement of PorStatusFinalizado: it accepts any code except 4 and 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static ISpecification<Locacao> PorStatusEmAtividade(this ISpecification<Locacao> specification) => new AndSpecification<Locacao>(specification, new DirectSpecification<Locacao>(x => x.SituacaoLocacao.Codigo != 5 && x.SituacaoLocacao.Codigo != 4));
        /// <summary>
        /// Matches by Equals on ObjetoReferencia, so the comparison is exact and case-sensitive for
        /// strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static ISpecification<Locacao> PorObjeto(this ISpecification<Locacao> specification, string objetoReferencia) => new AndSpecification<Locacao>(specification, new DirectSpecification<Locacao>(x => x.ObjetoReferencia.Equals(objetoReferencia)));
        [MethodImpl(MethodImplOptions.NoInlining)] public static ISpecification<Locacao> PorStatusFinalizado(this ISpecification<Locacao> specification) => new AndSpecification<Locacao>(specification, new DirectSpecification<Locacao>(x => x.SituacaoLocacao.Codigo == 5 || x.SituacaoLocacao.Codigo == 4));
        [MethodImpl(MethodImplOptions.NoInlining)] public static ISpecification<Locacao> PorStatus(this ISpecification<Locacao> specification, int situacaoLocacao) => new AndSpecification<Locacao>(specification, new DirectSpecification<Locacao>(x => x.SituacaoLocacao.Codigo == situacaoLocacao));
        /// <summary>
        /// Matches rentals whose period overlaps the query range. Touching endpoints do not count:
        /// an existing 10→20 rental matches a 15→25 query through the first clause, but not a 20→30
        /// query, since 20 &lt; 20 fails in every clause. The last clause alone is the
        /// strict-overlap test.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static ISpecification<Locacao> PorData(this ISpecification<Locacao> specification, DateTime dataInicial, DateTime dataFinal) => new AndSpecification<Locacao>(specification, new DirectSpecification<Locacao>(x => (x.DataInicialLocacao < dataInicial && dataInicial < x.DataFinalLocacao) || (x.DataInicialLocacao < dataFinal && dataFinal <= x.DataFinalLocacao) || (dataInicial < x.DataInicialLocacao && dataFinal > x.DataFinalLocacao) || (x.DataInicialLocacao < dataFinal && dataInicial < x.DataFinalLocacao)));
        /// <summary>
        /// Both bounds are exclusive, so a start equal to dataInicial or dataFinal is excluded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static ISpecification<Locacao> PorDataInicial(this ISpecification<Locacao> specification, DateTime dataInicial, DateTime dataFinal) => new AndSpecification<Locacao>(specification, new DirectSpecification<Locacao>(x => x.DataInicialLocacao > dataInicial && x.DataInicialLocacao < dataFinal));
        /// <summary>
        /// Inclusive bound, unlike the exclusive ranges of PorDataInicial and PorDataFinal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static ISpecification<Locacao> PorDataFinalMenorQue(this ISpecification<Locacao> specification, DateTime data) => new AndSpecification<Locacao>(specification, new DirectSpecification<Locacao>(x => x.DataFinalLocacao <= data));
        [MethodImpl(MethodImplOptions.NoInlining)] public static ISpecification<Locacao> PorDataFinalMaiorQue(this ISpecification<Locacao> specification, DateTime data) => new AndSpecification<Locacao>(specification, new DirectSpecification<Locacao>(x => x.DataFinalLocacao >= data));
        [MethodImpl(MethodImplOptions.NoInlining)] public static ISpecification<Locacao> PorDataFinal(this ISpecification<Locacao> specification, DateTime dataInicial, DateTime dataFinal) => new AndSpecification<Locacao>(specification, new DirectSpecification<Locacao>(x => x.DataFinalLocacao > dataInicial && x.DataFinalLocacao < dataFinal));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Locacao> PorPessoa(this ISpecification<Locacao> specification, string pessoaReferencia)
        {
            // An empty or null reference adds no filter, and the incoming specification is
            // returned as is.
            if (!pessoaReferencia.IsNullOrEmpty())
            {
                // TryParseReferencia is applied inside the predicate to the parameter, not to the
                // stored PessoaReferencia, so the stored value must already be in the converted
                // form.
                ISpecification<Locacao> data = new AndSpecification<Locacao>(specification, new DirectSpecification<Locacao>(x => x.PessoaReferencia.Equals(pessoaReferencia.TryParseReferencia())));
                return data;
            }
            else
                return specification;
        }
    }
}
