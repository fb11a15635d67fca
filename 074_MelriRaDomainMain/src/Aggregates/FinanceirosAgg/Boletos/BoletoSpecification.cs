/*
 * Builds reusable query filters for Boleto records by wrapping predicate expressions in
 * DirectSpecification and combining them with AndSpecification, so a record must satisfy every
 * part. Static factories create starting filters by company, processing date, id, document or
 * installment reference. Extension methods take an existing specification and AND one more
 * condition onto it, so callers can chain them. The active and inactive variants scope the filter
 * to one company and add the shared Ativo or Inativo entity filter.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Boletos
{
    public static class BoletoSpecification
    {
        public static ISpecification<Boleto> PorEmpresa(string idEmpresa)
        {
            // Compares EmpresaReferencia with the company id converted by
            // HelperObjectId.TryParseReferencia, the same conversion PorConta uses for accounts.
            return new DirectSpecification<Boleto>(x => x.EmpresaReferencia.Equals(HelperObjectId.TryParseReferencia(idEmpresa)));
        }

        /// <summary>
        /// The cast to string runs here, outside the predicate, so an argument that is not a string
        /// throws InvalidCastException as soon as the filter is built.
        /// </summary>
        private static ISpecification<Boleto> ativoPorEmpresa(object a)
        {
            return new AndSpecification<Boleto>(PorEmpresa((string) a), EntitySpecification<Boleto>.Ativo());
        }

        private static ISpecification<Boleto> porContaReferencia(object a)
        {
            // The cast and ObjectId.Parse sit inside the predicate, so a malformed account id only
            // throws when the expression is evaluated, not when this filter is built.
            return new DirectSpecification<Boleto>(x => x.ContaReferencia.Equals(ObjectId.Parse((string) a)));
        }

        public static ISpecification<Boleto> PorDataProcessamento(DateTime dataInicial, DateTime dataFinal)
        {
            // Truncating to Date makes the start inclusive from midnight: 10:30 on the first day
            // still includes that day's earlier boletos.
            var inicialSpecification = new DirectSpecification<Boleto>(s => s.DataProcessamento >= dataInicial.Date);
            var finalSpecification = new DirectSpecification<Boleto>(s => s.DataProcessamento <= dataFinal.ToFinalDia());

            // Both bounds must hold, so a start date later than the end date matches nothing.
            return new AndSpecification<Boleto>(inicialSpecification, finalSpecification);
        }

        public static ISpecification<Boleto> AtivoPorSituacao(SituacaoBoleto situacao, string idEmpresa)
        {
            // The result matches active boletos of that company whose Situacao equals the given
            // value.
            return new AndSpecification<Boleto>(ativoPorEmpresa(idEmpresa), new DirectSpecification<Boleto>(x => x.Situacao == situacao));
        }

        public static ISpecification<Boleto> AtivoPorSituacaoEConta(SituacaoBoleto situacao, string idEmpresa, string idConta)
        {
            // The nested AND keeps the company-and-active scope outermost and applies the account
            // and situation checks inside it.
            return new AndSpecification<Boleto>(
                ativoPorEmpresa(idEmpresa),
                new AndSpecification<Boleto>(
                    porContaReferencia(idConta),
                    new DirectSpecification<Boleto>(x => x.Situacao == situacao)));
        }

        public static ISpecification<Boleto> AtivoPorSituacaoEConta(this ISpecification<Boleto> specification, SituacaoBoleto situacao, string idEmpresa, string idConta)
        {
            // This overload puts the situation, account and Ativo checks into one predicate on the
            // given specification. It adds no company filter, so the incoming specification must
            // supply any company scope.
            return new AndSpecification<Boleto>(specification, new DirectSpecification<Boleto>(x => x.Situacao == situacao && x.ContaReferencia.Equals(ObjectId.Parse(idConta)) && x.Ativo));
        }

        public static ISpecification<Boleto> PorSituacaoAntecipacao(this ISpecification<Boleto> specification, SituacaoAntecipacaoBoleto situacaoAntecipacaoBoleto)
        {
            // Each known value adds one condition. A value outside these three cases throws
            // ArgumentOutOfRangeException instead of silently returning an unfiltered
            // specification.
            switch (situacaoAntecipacaoBoleto)
            {
                case SituacaoAntecipacaoBoleto.TodosNaoCanceladosEInativados:
                    // The always-true predicate leaves the incoming filter's results unchanged.
                    return new AndSpecification<Boleto>(specification, new DirectSpecification<Boleto>(x => true));
                case SituacaoAntecipacaoBoleto.EmitidosComAntecipacao:
                    return new AndSpecification<Boleto>(specification, new DirectSpecification<Boleto>(x => x.Antecipado));
                case SituacaoAntecipacaoBoleto.EmitidosSemAntecipacao:
                    return new AndSpecification<Boleto>(specification, new DirectSpecification<Boleto>(x => !x.Antecipado));
                default:
                    throw new ArgumentOutOfRangeException("situacaoAntecipacaoBoleto", situacaoAntecipacaoBoleto, null);
            }
        }

        private static ISpecification<Boleto> inativoPorEmpresa(object a)
        {
            return new AndSpecification<Boleto>(PorEmpresa((string)a), EntitySpecification<Boleto>.Inativo());
        }

        /// <summary>
        /// Obtem boletos inativos cuja situação seja a informada e que pertençam à empresa informada e à conta informada
        /// </summary>
        /// <param name="situacao">situação do boleto</param>
        /// <param name="idEmpresa">id da empresa</param>
        /// <param name="idConta">id da conta</param>
        public static ISpecification<Boleto> InativoPorSituacaoEConta(SituacaoBoleto situacao, string idEmpresa, string idConta)
        {
            // Same structure as AtivoPorSituacaoEConta, but scoped to inactive records through
            // inativoPorEmpresa.
            return new AndSpecification<Boleto>(
                inativoPorEmpresa(idEmpresa),
                new AndSpecification<Boleto>(
                    porContaReferencia(idConta),
                    new DirectSpecification<Boleto>(x => x.Situacao == situacao)));
        }

        public static ISpecification<Boleto> PorIdentificacaoTitulo(this ISpecification<Boleto> specification, string identificacaoTitulo)
        {
            // One input can match either field, so callers can search by IdentificacaoTitulo or by
            // NossoNumero.
            return new AndSpecification<Boleto>(specification, new DirectSpecification<Boleto>(x => x.IdentificacaoTitulo.Equals(identificacaoTitulo) || x.NossoNumero.Equals(identificacaoTitulo)));
        }
        public static ISpecification<Boleto> PorConta(this ISpecification<Boleto> specification, string contaReferencia)
        {
            return new AndSpecification<Boleto>(specification, new DirectSpecification<Boleto>(x => x.ContaReferencia.Equals(HelperObjectId.TryParseReferencia(contaReferencia))));
        }

        public static ISpecification<Boleto> IniciandoPorIdentificacaoTitulo(this ISpecification<Boleto> specification, string identificacaoTitulo)
        {
            // Prefix match, so "12" matches "123" but not "312". ContendoIdentificacaoTitulo below
            // matches anywhere in the text.
            return new AndSpecification<Boleto>(specification, new DirectSpecification<Boleto>(x => x.IdentificacaoTitulo.StartsWith(identificacaoTitulo)));
        }

        public static ISpecification<Boleto> ContendoIdentificacaoTitulo(this ISpecification<Boleto> specification, string identificacaoTitulo)
        {
            return new AndSpecification<Boleto>(specification, new DirectSpecification<Boleto>(x => x.IdentificacaoTitulo.Contains(identificacaoTitulo)));
        }

        public static ISpecification<Boleto> PorParcelaReferencia(ObjectId parcelaReferencia)
        {
            // This and the following factories are not extensions, so they serve as a first link
            // for the chained filters above.
            return new DirectSpecification<Boleto>(x => x.ParcelaReceberReferencia.Equals(parcelaReferencia));
        }

        public static ISpecification<Boleto> PorId(ObjectId id)
        {
            return new DirectSpecification<Boleto>(x => x.Id.Equals(id));
        }

        public static ISpecification<Boleto> PorDocumento(string documento)
        {
            return new DirectSpecification<Boleto>(x => x.Documento.Equals(documento));
        }

    }
}
