/*
 * Supplies reusable query predicates over Cotacao as ISpecification objects. DirectSpecification
 * covers single conditions: activity, company, number, situation code, emission period and
 * participant token. AndSpecification combines them into company-scoped filters. Every combined
 * filter except InativasPorEmpresa also requires the quote to be active.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes
{
    public static class CotacaoSpecification
    {
        public static ISpecification<Cotacao> PorAtivo()
        {
            return new DirectSpecification<Cotacao>(x => x.Ativo);
        }

        public static ISpecification<Cotacao> PorEmpresa(ObjectId empresaReferencia)
        {
            return new DirectSpecification<Cotacao>(x => x.EmpresaReferencia == (empresaReferencia));
        }

        public static ISpecification<Cotacao> PorNumero(long numero)
        {
            return new DirectSpecification<Cotacao>(x => x.Numero == numero);
        }

        public static ISpecification<Cotacao> PorSituacao(int codigoSituacao)
        {
            return new DirectSpecification<Cotacao>(x => x.Situacao.Codigo == codigoSituacao);
        }

        /// <summary>
        /// The range covers whole days, both ends included. The time part of dataInicial is
        /// dropped, and dataFinal is pushed to the last tick of its day. So a dataFinal at 15:30
        /// becomes 23:59:59.9999999 of that day, and emissions later that day still match.
        /// </summary>
        public static ISpecification<Cotacao> PorPeriodo(DateTime dataInicial, DateTime dataFinal)
        {
            return new DirectSpecification<Cotacao>(x => x.DataHoraEmissao >= dataInicial.Date && x.DataHoraEmissao <= dataFinal.Date.AddDays(1).AddTicks(-1));
        }

        /// <summary>
        /// Matches when at least one participant's access token value equals the given string, so a
        /// quote with no participants never matches.
        /// </summary>
        public static ISpecification<Cotacao> PorToken(string token)
        {
            return new DirectSpecification<Cotacao>(x => x.Participantes.Any(participante => participante.TokenAcesso.Valor == token));
        }


        public static ISpecification<Cotacao> AtivasPorEmpresa(ObjectId empresaReferencia)
        {
            return new AndSpecification<Cotacao>(PorAtivo(), PorEmpresa(empresaReferencia));
        }

        public static ISpecification<Cotacao> InativasPorEmpresa(ObjectId empresaReferencia)
        {
            // Negates Ativo inline instead of inverting PorAtivo, then adds the company filter.
            return new AndSpecification<Cotacao>(new DirectSpecification<Cotacao>(x => !x.Ativo), PorEmpresa(empresaReferencia));
        }


        /// <summary>
        /// Despite the name, this also requires Ativo, because it builds on AtivasPorEmpresa.
        /// </summary>
        public static ISpecification<Cotacao> PorEmpresaEPeriodo(ObjectId empresaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<Cotacao>(AtivasPorEmpresa(empresaReferencia), PorPeriodo(dataInicial, dataFinal));
        }

        /// <summary>
        /// Code 99 skips the situation filter and returns only the active-by-company specification.
        /// Any other code adds an exact Situacao.Codigo match.
        /// </summary>
        public static ISpecification<Cotacao> PorEmpresaESituacao(ObjectId empresaReferencia, int codigoSituacao)
        {
            return (codigoSituacao != 99)
                ? new AndSpecification<Cotacao>(AtivasPorEmpresa(empresaReferencia), PorSituacao(codigoSituacao))
                : AtivasPorEmpresa(empresaReferencia);
        }

    }
}
