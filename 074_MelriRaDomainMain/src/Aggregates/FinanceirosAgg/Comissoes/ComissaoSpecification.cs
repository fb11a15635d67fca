/*
 * Builds query specifications over Comissao. PorMovimentacaoReferencia and PorParcelaReferencia
 * start a filter that matches only one concrete subtype. The extension methods each wrap the
 * incoming specification in an AndSpecification, so a chain narrows the result with every call.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes
{
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MelriRa.Infrastructure.Data.Core.Specification;
    using MongoDB.Bson;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class ComissaoSpecification
    {
        public static ISpecification<Comissao> PorMovimentacaoReferencia(ObjectId objectId)
        {
            // The type test comes before the cast, so a commission of the other subtype fails the
            // test and is never cast.
            return new DirectSpecification<Comissao>(x =>
                (x is ComissaoTotalMovimentacao) && (((ComissaoTotalMovimentacao)x).MovimentacaoReferencia.Equals(objectId)));
        }

        public static ISpecification<Comissao> PorParcelaReferencia(ObjectId objectId)
        {
            return new DirectSpecification<Comissao>(x =>
                (x is ComissaoParcelaRecebida) && (((ComissaoParcelaRecebida)x).ReceberReferencia.Equals(objectId)));
        }

        public static ISpecification<Comissao> PorPessoaReferencia(this ISpecification<Comissao> spec, string pessoaReferencia)
        {
            return new AndSpecification<Comissao>(spec,
                new DirectSpecification<Comissao>(x => x.Colaborador.PessoaReferencia.Equals(MongoDB.Bson.ObjectId.Parse(pessoaReferencia))));
        }

        public static ISpecification<Comissao> PorData(this ISpecification<Comissao> spec, DateTime dataInicial, DateTime dataFinal)
        {
            // An ObjectId starts with its creation time in seconds, so an Id range works as a
            // creation-time range. For example, a dataInicial of 10:30 becomes 00:00 of that day,
            // then 21:00 of the day before.
            var idInicial = MongoDB.Bson.ObjectId.GenerateNewId(dataInicial.Date.AddHours(-3));
            var idFinal = MongoDB.Bson.ObjectId.GenerateNewId(dataFinal.ToFinalDia());

            // The bounds are freshly generated ids, so stored ids created in the same second as a
            // bound compare on their remaining bytes and may land on either side.
            return new AndSpecification<Comissao>(spec,
                new DirectSpecification<Comissao>(x => x.Id >= idInicial && x.Id <= idFinal));
        }
        
        /// <summary>
        /// Same Id-range filter as PorData, but it uses both instants exactly as given, with no day
        /// rounding or shift.
        /// </summary>
        public static ISpecification<Comissao> PorDataHora(this ISpecification<Comissao> spec, DateTime dataInicial, DateTime dataFinal)
        {
            var idInicial = MongoDB.Bson.ObjectId.GenerateNewId(dataInicial);
            var idFinal = MongoDB.Bson.ObjectId.GenerateNewId(dataFinal);

            return new AndSpecification<Comissao>(spec,
                new DirectSpecification<Comissao>(x => x.Id >= idInicial && x.Id <= idFinal));
        }

        public static ISpecification<Comissao> PorSituacao(this ISpecification<Comissao> spec, SituacaoComissao situacao)
        {
            return new AndSpecification<Comissao>(spec,
                new DirectSpecification<Comissao>(x => x.Situacao == situacao));
        }

        public static ISpecification<Comissao> PorParcelasReferencias(this ISpecification<Comissao> specification, IEnumerable<ObjectId> referencias)
        {
            return new AndSpecification<Comissao>(specification,
                new DirectSpecification<Comissao>(comissao => 
                (comissao is ComissaoParcelaRecebida) && referencias.Contains(((ComissaoParcelaRecebida)comissao).ReceberReferencia)));
        }
    }
}
