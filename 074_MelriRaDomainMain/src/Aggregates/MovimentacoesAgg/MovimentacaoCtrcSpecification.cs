/*
 * Builds query specifications for MovimentacaoCtrc records, filtering by access key, emission date
 * range, cancellation state, issuer, and the runtime type of Situacao. Each extension overload
 * wraps the incoming specification in an AndSpecification, so filters chained left to right narrow
 * the result step by step. ObterAvancadoSpecification starts from an active-by-company base and
 * adds the issuer, situation and date filters in one chain.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public static class MovimentacaoCtrcSpecification
    {
        public static ISpecification<MovimentacaoCtrc> PorChaveAcesso(string chaveAcesso) =>
            new DirectSpecification<MovimentacaoCtrc>(x => x.ChaveCTe.Equals(chaveAcesso));

        /// <summary>
        /// Compares by calendar day. The start is truncated to midnight with Date, and the end
        /// bound is whatever HelperDate.ToFinalDia returns for dataFinal. Both bounds are
        /// inclusive.
        /// </summary>
        public static ISpecification<MovimentacaoCtrc> PorDataEmissao(DateTime dataInicial, DateTime dataFinal) =>
            new DirectSpecification<MovimentacaoCtrc>(s => s.DataEmissao >= dataInicial.Date)
            .And(new DirectSpecification<MovimentacaoCtrc>(s => s.DataEmissao <= HelperDate.ToFinalDia(dataFinal)));

        public static ISpecification<MovimentacaoCtrc> PorDataEmissao(this ISpecification<MovimentacaoCtrc> specification, DateTime dataInicial, DateTime dataFinal) =>
            new AndSpecification<MovimentacaoCtrc>(specification, PorDataEmissao(dataInicial,  dataFinal));

        public static ISpecification<MovimentacaoCtrc> PorDataHoraEmissao(this ISpecification<MovimentacaoCtrc> specification, DateTime dataInicial, DateTime dataFinal) =>
            new AndSpecification<MovimentacaoCtrc>(specification, PorDataHoraEmissao(dataInicial, dataFinal));

        /// <summary>
        /// Unlike PorDataEmissao, neither bound is truncated or widened, so the time parts of
        /// dataInicial and dataFinal count exactly.
        /// </summary>
        public static ISpecification<MovimentacaoCtrc> PorDataHoraEmissao(DateTime dataInicial, DateTime dataFinal) =>
            new DirectSpecification<MovimentacaoCtrc>(s => s.DataEmissao >= dataInicial)
            .And(new DirectSpecification<MovimentacaoCtrc>(s => s.DataEmissao <= dataFinal));

        /// <summary>
        /// The situation code is mapped to a predicate by ObterSituacao, so codes other than 2 or 4
        /// add a filter that matches every record.
        /// </summary>
        public static ISpecification<MovimentacaoCtrc> PorSituacao(this ISpecification<MovimentacaoCtrc> specification, int codigoSituacao) => 
            new AndSpecification<MovimentacaoCtrc>(specification, new DirectSpecification<MovimentacaoCtrc>(ObterSituacao(codigoSituacao)));

        public static ISpecification<MovimentacaoCtrc> PorEmissor(this ISpecification<MovimentacaoCtrc> specification, string pessoaId)
        {
            // A null or empty pessoaId returns the specification unchanged, so the issuer filter
            // is optional. Any other value must be a valid ObjectId string, because ObjectId.Parse
            // throws otherwise.
            if (!String.IsNullOrEmpty(pessoaId))
                return new AndSpecification<MovimentacaoCtrc>(specification,
                    new DirectSpecification<MovimentacaoCtrc>(ctrc => ctrc.Emissor.PessoaReferencia.Equals(MongoDB.Bson.ObjectId.Parse(pessoaId))));
            return specification;
        }
               
        public static Expression<Func<MovimentacaoCtrc, Boolean>> ObterSituacao(int codigoSituacao)
        {
            // Code 2 keeps records not cancelled and code 4 keeps cancelled ones. Any other code,
            // such as 0, yields a predicate that is always true.
            switch (codigoSituacao)
            {
                case 2: //AUTORIZADO
                    return x => x.Cancelado == false;

                case 4: //CANCELADO
                    return x => x.Cancelado;

                default: // TODOS 
                    return x => true;
            }
        }

        /// <summary>
        /// Builds the expression x =&gt; x.Situacao is T by reflection through the Situacao getter.
        /// If that getter were absent, GetMethod would return null and Expression.Property would
        /// throw.
        /// </summary>
        public static ISpecification<MovimentacaoCtrc> PorSituacao<T>()
        {
            ParameterExpression pe = Expression.Parameter(typeof(MovimentacaoCtrc), "x");
            return new DirectSpecification<MovimentacaoCtrc>(
                Expression.Lambda<Func<MovimentacaoCtrc, bool>>(
                    Expression.TypeIs(Expression.Property(pe, typeof(MovimentacaoCtrc).GetMethod("get_Situacao", new Type[] { })), typeof(T)), pe));
        }

        public static ISpecification<MovimentacaoCtrc> ObterAvancadoSpecification(int situacao, DateTime dataInicial, DateTime dataFinal, string idEmpresa, string pessoaId)
        {  
            return EntityEmpresaSpecification<MovimentacaoCtrc>.AtivoPorEmpresa(idEmpresa)
                .PorEmissor(pessoaId)
                .PorSituacao(situacao)
                .PorDataEmissao(dataInicial.Date, HelperDate.ToFinalDia(dataFinal));
        }
    }
}
