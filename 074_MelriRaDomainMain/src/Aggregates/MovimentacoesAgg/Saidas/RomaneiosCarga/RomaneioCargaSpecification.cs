/*
 * Extension methods that narrow an existing ISpecification of RomaneioCarga by situation or by
 * emission date. Each one wraps the incoming specification in an AndSpecification, so chained
 * calls keep every earlier condition.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosCarga
{
    public static class RomaneioCargaSpecification
    {
        public static ISpecification<RomaneioCarga> PorSituacaoDiferente<T>(this ISpecification<RomaneioCarga> specification) where T : SituacoesMovimentacao.SituacaoMovimentacao
        {
            // The type test excludes situations of type T and of any type derived from it. A
            // manifest whose Situacao is null passes, because null is never T.
            return new AndSpecification<RomaneioCarga>(specification, new DirectSpecification<RomaneioCarga>(x => !(x.Situacao is T)));
        }

        public static ISpecification<RomaneioCarga> PorSituacao(this ISpecification<RomaneioCarga> specification, int codigoSituacao)
        {
            return new AndSpecification<RomaneioCarga>(specification, new DirectSpecification<RomaneioCarga>(SeparacaoPorSituacao(codigoSituacao)));
        }

        public static ISpecification<RomaneioCarga> PorDataEmissao(this ISpecification<RomaneioCarga> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // An ObjectId begins with its creation time, so comparing Ids against Ids generated
            // for the bounds filters by emission time. The lower bound uses midnight of
            // dataInicial and is exclusive. The upper bound comes from ToFinalDia and is
            // inclusive.
            var idInicial = ObjectId.GenerateNewId(dataInicial.Date);
            var idFinal = ObjectId.GenerateNewId(dataFinal.ToFinalDia());
            return new AndSpecification<RomaneioCarga>(specification, new DirectSpecification<RomaneioCarga>(x => x.Id > idInicial && x.Id <= idFinal));
        }

        private static Expression<Func<RomaneioCarga, bool>> SeparacaoPorSituacao(int codigoSituacao)
        {
            switch (codigoSituacao)
            {
                // Code 99 matches every manifest whose Situacao is not null. Any other code, e.g.
                // 3, requires Situacao.Codigo == 3.
                case 99:
                    return x => x.Situacao != null;
                default:
                    return x => x.Situacao.Codigo == codigoSituacao;
            }
        }
    }
}
