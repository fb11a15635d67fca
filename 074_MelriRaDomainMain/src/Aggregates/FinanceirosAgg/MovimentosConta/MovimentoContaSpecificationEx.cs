/*
 * Builds query filters for account movements by chaining extension methods onto an existing
 * specification. Each call pairs the incoming specification with a new lambda condition and
 * returns a new wrapper, so callers start from a base specification and append criteria one after
 * another. Most methods combine with AndSpecification, which narrows the result.
 * OuPorLancamentoTransferencia combines with OrSpecification instead, so where it sits in the
 * chain changes which earlier filters apply.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta
{
    public static class MovimentoContaSpecificationEx
    {
        /// <summary>
        /// The lower bound is cut to midnight with Date, so a start of 14:00 on the first day still
        /// matches a movement at 08:00 that same day. The upper bound is passed through ToFinalDia.
        /// </summary>
        public static ISpecification<MovimentoConta> PorData(this ISpecification<MovimentoConta> specification, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<MovimentoConta>(specification, new DirectSpecification<MovimentoConta>(x => x.DataHoraCompetencia >= dataInicial.Date && x.DataHoraCompetencia <= dataFinal.ToFinalDia()));
        }

        /// <summary>
        /// Compares against the exact instants given, with no Date truncation or ToFinalDia
        /// adjustment as in PorData.
        /// </summary>
        public static ISpecification<MovimentoConta> PorDataInformada(this ISpecification<MovimentoConta> specification, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<MovimentoConta>(specification, new DirectSpecification<MovimentoConta>(x => x.DataHoraCompetencia >= dataInicial && x.DataHoraCompetencia <= dataFinal));
        }

        /// <summary>
        /// Sets only an upper bound, adjusted by ToFinalDia the same way as PorData's end date.
        /// </summary>
        public static ISpecification<MovimentoConta> MenorIgualData(this ISpecification<MovimentoConta> specification, DateTime data)
        {
            return new AndSpecification<MovimentoConta>(specification, new DirectSpecification<MovimentoConta>(x => x.DataHoraCompetencia <= data.ToFinalDia()));
        }

        /// <summary>
        /// ObjectId.Parse runs inside the lambda. A string that is not a valid ObjectId therefore
        /// fails only when the condition is evaluated, not when the filter is built.
        /// </summary>
        public static ISpecification<MovimentoConta> PorConta(this ISpecification<MovimentoConta> specification, string contaReferencia)
        {
            return (new AndSpecification<MovimentoConta>(specification, new DirectSpecification<MovimentoConta>(x => x.ContaReferencia.Equals(ObjectId.Parse(contaReferencia)))));
        }

        public static ISpecification<MovimentoConta> PorDocumentoOrdem(this ISpecification<MovimentoConta> specification, string documentoOrdem)
        {
            return (new AndSpecification<MovimentoConta>(specification, new DirectSpecification<MovimentoConta>(x => x.Documento.Equals(documentoOrdem))));
        }

        public static ISpecification<MovimentoConta> PorValor(this ISpecification<MovimentoConta> specification, decimal valor)
        {
            return new AndSpecification<MovimentoConta>(specification, new DirectSpecification<MovimentoConta>(x => x.CreditoDebito.Valor.Equals(valor)));
        }

        /// <summary>
        /// Compares exact runtime types, so the argument serves only as a type sample and its
        /// values are ignored. An instance of a subclass of that type would not match.
        /// </summary>
        public static ISpecification<MovimentoConta> PorTipoCreditoDebito(this ISpecification<MovimentoConta> specification, CreditoDebito creditoDebito)
        {
            return (new AndSpecification<MovimentoConta>(specification, new DirectSpecification<MovimentoConta>(x => x.CreditoDebito.GetType() == creditoDebito.GetType())));
        }

        public static ISpecification<MovimentoConta> PorPlanoConta(this ISpecification<MovimentoConta> specification, string planoContaReferencia)
        {
            return (new AndSpecification<MovimentoConta>(specification, new DirectSpecification<MovimentoConta>(x => x.PlanoContaCodigo.Equals(planoContaReferencia))));
        }

        public static ISpecification<MovimentoConta> PorCentroCusto(this ISpecification<MovimentoConta> specification, string centroCustoReferencia)
        {
            return (new AndSpecification<MovimentoConta>(specification, new DirectSpecification<MovimentoConta>(x => x.CentroCustoCodigo.Equals(centroCustoReferencia))));
        }

        public static ISpecification<MovimentoConta> PorLancamentoManual(this ISpecification<MovimentoConta> specification)
        {
            // Uses an is test, so subclasses of LancamentoManual also match.
            return new AndSpecification<MovimentoConta>(specification, new DirectSpecification<MovimentoConta>(x => x is LancamentoManual));
        }

        /// <summary>
        /// This ORs with the whole chain built so far. For example,
        /// base.PorLancamentoManual().OuPorLancamentoTransferencia() yields (base AND manual) OR
        /// transfer, so transfers match even when they fail the base filters.
        /// </summary>
        public static ISpecification<MovimentoConta> OuPorLancamentoTransferencia(this ISpecification<MovimentoConta> specification)
        {
            return new OrSpecification<MovimentoConta>(specification, new DirectSpecification<MovimentoConta>(x => x is LancamentoTransferencia));
        }

        public static ISpecification<MovimentoConta> PorNomeUsuario(this ISpecification<MovimentoConta> specification, UsuarioBase usuario)
        {
            // The is test guards both casts. Only the user's values are lowercased, not the stored
            // NomeUsuario, so a stored name containing capitals never matches either alternative.
            return (new AndSpecification<MovimentoConta>(specification, new DirectSpecification<MovimentoConta>(x => x is LancamentoManual && (((LancamentoManual)x).NomeUsuario.Equals(usuario.Nome.ToLower()) ||
                                                                                              ((LancamentoManual)x).NomeUsuario.Equals(usuario.AcessoAlternativo.ToLower())))));
        }
    }
}
