/*
 * Provides a self-typed fluent factory base for FNRH objects and a set of query specifications
 * over ObjetoFNRH. The factory setters store flags in protected fields and return the concrete
 * factory type T, so chained calls keep the derived builder. Each specification wraps an
 * expression predicate. The extension overloads AND a new condition onto an existing
 * specification, so a filter starts from PorNaoSincronizado or PorEmpresa and chains further
 * methods.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.FNRH
{
    /// <summary>
    /// The constraint T : ObjetoFNRHFactory&lt;T&gt; is what lets the (T)this casts below succeed
    /// for a derived factory that names itself as T.
    /// </summary>
    public class ObjetoFNRHFactory<T> : FactoryEntityBase<T> where T : ObjetoFNRHFactory<T>
    {
        protected bool Sincronizado;
        protected bool PeriodoHospedagemAtualizado;

        public virtual T SetarSincronizado(bool sincronizado)
        {
            Sincronizado = sincronizado;
            return (T)this;

        }

        public virtual T SetarPeriodoHospedagemAtualizado(bool periodoHospedagemAtualizado)
        {
            PeriodoHospedagemAtualizado = periodoHospedagemAtualizado;
            return (T)this;
        }
    }
    public static class ObjetoFNRHSpecifications
    {
        public static ISpecification<ObjetoFNRH> PorNaoSincronizado()
        {
            return new DirectSpecification<ObjetoFNRH>(x => x.Sincronizado == false);
        }

        public static ISpecification<ObjetoFNRH> PorEmpresa(ObjectId empresaId)
        {
            return new DirectSpecification<ObjetoFNRH>(x => x.EmpresaReferencia.Equals(empresaId));
        }

        public static ISpecification<ObjetoFNRH> PorEmpresa(this ISpecification<ObjetoFNRH> specification, ObjectId empresaId)
        {
            return new AndSpecification<ObjetoFNRH>(specification, new DirectSpecification<ObjetoFNRH>(x => x.EmpresaReferencia.Equals(empresaId)));
        }

        public static ISpecification<ObjetoFNRH> PorDataInclusao(this ISpecification<ObjetoFNRH> specification, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<ObjetoFNRH>(specification, DataInclusaoExpSpec(dataInicial, dataFinal));
        }

        /// <summary>
        /// Matches only HospedagemFNRH instances whose Referencia equals the given id. Other
        /// ObjetoFNRH subtypes fail the type test.
        /// </summary>
        public static ISpecification<ObjetoFNRH> PorAtualizacaoDisponibilidade(this ISpecification<ObjetoFNRH> specification, ObjectId referencia)
        {
            return new AndSpecification<ObjetoFNRH>(specification, new DirectSpecification<ObjetoFNRH>(x => x is HospedagemFNRH && x.Referencia.Equals(referencia)));
        }

        public static ISpecification<ObjetoFNRH> PorAgrupamento(this ISpecification<ObjetoFNRH> specification, string agrupamentoReferencia)
        {
            // The type test runs before the cast, so records of other subtypes never reach it.
            return new AndSpecification<ObjetoFNRH>(specification, new DirectSpecification<ObjetoFNRH>(x => x is HospedagemFNRH && ((HospedagemFNRH)x).AgrupamentoReferencia == agrupamentoReferencia));
        }

        /// <summary>
        /// Filters by creation date through the ObjectId, whose leading bytes hold a creation
        /// timestamp in seconds. Ids generated at midnight of dataInicial and at ToFinalDia of
        /// dataFinal bound the range on both ends.
        /// </summary>
        private static ISpecification<ObjetoFNRH> DataInclusaoExpSpec(DateTime dataInicial, DateTime dataFinal)
        {
            var idDataInicial = ObjectId.GenerateNewId(dataInicial.Date);
            var idDataFinal = ObjectId.GenerateNewId(dataFinal.ToFinalDia());

            ISpecification<ObjetoFNRH> spec1 = new DirectSpecification<ObjetoFNRH>(s => s.Id >= idDataInicial);
            ISpecification<ObjetoFNRH> spec2 = new DirectSpecification<ObjetoFNRH>(s => s.Id <= idDataFinal);

            return new AndSpecification<ObjetoFNRH>(spec1, spec2);
        }
    }
}
