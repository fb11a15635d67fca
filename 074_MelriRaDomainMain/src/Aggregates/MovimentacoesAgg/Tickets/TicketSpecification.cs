/*
 * Builds query specifications over Ticket from expression predicates so they can be combined
 * before evaluation. PorReferencia, PorOrigemReferencia and the two-date PorDataEmissao overload
 * start a specification. Each extension method then wraps the incoming specification in an
 * AndSpecification with one more condition. A chain such as
 * PorReferencia(r).PorTipo(t).PorIsVencido() therefore requires all three conditions to hold. The
 * predicates stay as expression trees rather than compiled delegates.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Tickets
{
    public static class TicketSpecification
    {
        public static ISpecification<Ticket> PorReferencia(string referencia)
        {
            return new DirectSpecification<Ticket>(x => x.Referencia.Equals(referencia));
        }

        public static ISpecification<Ticket> PorOrigemReferencia(string origemReferencia)
        {
            return new DirectSpecification<Ticket>(x => x.OrigemReferencia.Equals(origemReferencia));
        }

        /// <summary>
        /// Appends the situation rule produced by ObterSituacao to the given specification.
        /// </summary>
        public static ISpecification<Ticket> PorSituacao(this ISpecification<Ticket> specification, int codigoSituacao)
        {
            return new AndSpecification<Ticket>(specification,
                new DirectSpecification<Ticket>(ObterSituacao(codigoSituacao)));
        }

        /// <summary>
        /// Code 99 selects every ticket that has any Situacao. Any other code matches only tickets
        /// whose Situacao.Codigo equals it; for example, 3 keeps tickets with Codigo 3.
        /// </summary>
        public static Expression<Func<Ticket, bool>> ObterSituacao(int codigoSituacao)
        {
            switch (codigoSituacao)
            {
                case 99:
                    return x => x.Situacao != null;
                default:
                    return x => x.Situacao.Codigo == codigoSituacao;
            }
        }

        /// <summary>
        /// DateTime.Now sits inside the expression, so it is read when the predicate is evaluated,
        /// not when the specification is built. This method and PorDentroVigenciaFinal both use
        /// strict comparisons, so a ticket whose final date equals the current instant matches
        /// neither.
        /// </summary>
        public static ISpecification<Ticket> PorIsVencido(this ISpecification<Ticket> specification)
        {
            return new AndSpecification<Ticket>(specification,
                new DirectSpecification<Ticket>(x => DateTime.Now > x.PeriodoVigenciaFinal));
        }

        public static ISpecification<Ticket> PorDentroVigenciaFinal(this ISpecification<Ticket> specification)
        {
            return new AndSpecification<Ticket>(specification,
                new DirectSpecification<Ticket>(x => x.PeriodoVigenciaFinal > DateTime.Now));
        }

        /// <summary>
        /// Keeps only tickets of type NfeNfceSatManual, the same condition PorTipo applies for that
        /// value.
        /// </summary>
        public static ISpecification<Ticket> PorTipoItensPeriodoEspecifico(this ISpecification<Ticket> specification)
        {
            return new AndSpecification<Ticket>(specification,
                new DirectSpecification<Ticket>(x => x.Tipo == Infrastructure.Crosscutting.Enum.TipoTicket.NfeNfceSatManual));
        }

        /// <summary>
        /// Keeps only tickets of type Gerador, the same condition PorTipo applies for that value.
        /// </summary>
        public static ISpecification<Ticket> PorTipoGeradores(this ISpecification<Ticket> specification)
        {
            return new AndSpecification<Ticket>(specification,
                new DirectSpecification<Ticket>(x => x.Tipo == Infrastructure.Crosscutting.Enum.TipoTicket.Gerador));
        }

        public static ISpecification<Ticket> PorDataEmissao(this ISpecification<Ticket> specification, DateTime dataInicial,
            DateTime dataFinal)
        {
            return new AndSpecification<Ticket>(specification, PorDataEmissao(dataInicial, dataFinal));
        }

        /// <summary>
        /// The lower bound drops the time from dataInicial, so 10:30 on a given day becomes 00:00
        /// that day and the whole first day is included. The upper bound is HelperDate.ToFinalDia
        /// applied to dataFinal. Both bounds are inclusive.
        /// </summary>
        public static ISpecification<Ticket> PorDataEmissao(DateTime dataInicial, DateTime dataFinal)
        {
            ISpecification<Ticket> specStartDate = new DirectSpecification<Ticket>(s =>
                s.DataEmissao >= dataInicial.Date);
            ISpecification<Ticket> specEndDate = new DirectSpecification<Ticket>(s =>
                s.DataEmissao <= HelperDate.ToFinalDia(dataFinal));
            return new AndSpecification<Ticket>(specStartDate, specEndDate);
        }
        /// <summary>
        /// Delegates to the private overload, which maps the type to a single predicate. That
        /// overload throws ArgumentOutOfRangeException for any value it has no case for, and it
        /// does so when the specification is built, not when it is evaluated.
        /// </summary>
        public static ISpecification<Ticket> PorTipo(this ISpecification<Ticket> specification, Infrastructure.Crosscutting.Enum.TipoTicket tipo)
        {
            return new AndSpecification<Ticket>(specification,PorTipo(tipo));
        }

        private static Specification<Ticket> PorTipo(Infrastructure.Crosscutting.Enum.TipoTicket tipoTicket)
        {
            switch (tipoTicket)
            {
                case Infrastructure.Crosscutting.Enum.TipoTicket.Produtos:
                    return new DirectSpecification<Ticket>(x => x.Tipo == Infrastructure.Crosscutting.Enum.TipoTicket.Produtos);
                     
                case Infrastructure.Crosscutting.Enum.TipoTicket.ConsultaReceitaFederal:
                    return new DirectSpecification<Ticket>(x => x.Tipo == Infrastructure.Crosscutting.Enum.TipoTicket.ConsultaReceitaFederal);
                 
                case Infrastructure.Crosscutting.Enum.TipoTicket.NfeNfceSat:
                    return new DirectSpecification<Ticket>(x => x.Tipo == Infrastructure.Crosscutting.Enum.TipoTicket.NfeNfceSat);
                case Infrastructure.Crosscutting.Enum.TipoTicket.NfeNfceSatManual:
                    return new DirectSpecification<Ticket>(x => x.Tipo == Infrastructure.Crosscutting.Enum.TipoTicket.NfeNfceSatManual);
                case Infrastructure.Crosscutting.Enum.TipoTicket.Manual:
                    return new DirectSpecification<Ticket>(x => x is Ticket);
                case Infrastructure.Crosscutting.Enum.TipoTicket.Gerador:
                    return new DirectSpecification<Ticket>(x => x.Tipo == Infrastructure.Crosscutting.Enum.TipoTicket.Gerador);
               
                default:
                    throw new ArgumentOutOfRangeException(nameof(tipoTicket), tipoTicket, null);
            }
        }
    }
}
