/*
 * Extension methods that narrow a romaneio query specification by AND-ing one more predicate onto
 * the given one. The predicates exclude a situation type, match a situation code, or bound the
 * emission date through the document Id. Each call returns a new composed specification, so calls
 * can be chained.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico
{
    using System;
    using System.Linq.Expressions;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MelriRa.Infrastructure.Data.Core.Specification;

    public static class RomaneioConhecimentoTransporteEletronicoSpecification
    {
        public static ISpecification<RomaneioConhecimentoTransporteEletronico> PorSituacaoDiferente<T>(this ISpecification<RomaneioConhecimentoTransporteEletronico> specification)
           where T : SituacaoMovimentacao
        {
            // Excludes romaneios whose Situacao is an instance of T, subclasses of T included.
            return new AndSpecification<RomaneioConhecimentoTransporteEletronico>(specification, new DirectSpecification<RomaneioConhecimentoTransporteEletronico>(x => !(x.Situacao is T)));
        }

        public static ISpecification<RomaneioConhecimentoTransporteEletronico> PorSituacao(this ISpecification<RomaneioConhecimentoTransporteEletronico> specification, int codigoSituacao)
        {
            return new AndSpecification<RomaneioConhecimentoTransporteEletronico>(specification, new DirectSpecification<RomaneioConhecimentoTransporteEletronico>(GetExpressionPorSituacao(codigoSituacao)));
        }

        public static ISpecification<RomaneioConhecimentoTransporteEletronico> PorDataEmissao(this ISpecification<RomaneioConhecimentoTransporteEletronico> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // ObjectId values order by their embedded creation timestamp, so the Id range filters
            // by creation time. It runs from midnight of dataInicial, exclusive, to the moment
            // ToFinalDia gives for dataFinal, inclusive.
            var idInicial = MongoDB.Bson.ObjectId.GenerateNewId(dataInicial.Date);
            var idFinal = MongoDB.Bson.ObjectId.GenerateNewId(dataFinal.ToFinalDia());

            return new AndSpecification<RomaneioConhecimentoTransporteEletronico>(specification, new DirectSpecification<RomaneioConhecimentoTransporteEletronico>(x => x.Id > idInicial
                                                                                                          && x.Id <= idFinal));
        }
        
        private static Expression<Func<RomaneioConhecimentoTransporteEletronico, bool>> GetExpressionPorSituacao(int codigoSituacao)
        {
            switch (codigoSituacao)
            {
                // Code 99 does not compare codes; it matches every romaneio that has any Situacao
                // set.
                case 99:
                    return x => x.Situacao != null;

                default:
                    // Any other code must equal the situation's Codigo exactly.
                    return x => x.Situacao.Codigo == codigoSituacao;
            }
        }
    }
}
