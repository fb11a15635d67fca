/*
 * Extension methods that narrow an ISpecification<ParcelaPagamento> query over payment instalments
 * by person, account, dates, status, chart-of-accounts code and cost-centre code. Each method
 * builds one or two DirectSpecification predicates, joins them with And, and ANDs the result onto
 * the incoming specification, so callers can chain several filters in any order and every added
 * filter only narrows the match. Date ranges mostly take the lower bound at midnight of
 * dataInicial and the upper bound from ToFinalDia on dataFinal. The Jornada variants use the given
 * DateTime values unchanged.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    public static class ParcelaPagamentoSpecifications
    {
        /// <summary>
        /// Matches instalments whose PessoaReferencia equals the parsed id; a string that is not a
        /// valid 24-character hex ObjectId makes ObjectId.Parse throw.
        /// </summary>
        public static ISpecification<Parcelas.Pagamentos.ParcelaPagamento> PorPessoa(this ISpecification<Parcelas.Pagamentos.ParcelaPagamento> specification, string pessoaReferencia)
        {
            return specification.And(new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(x => x.PessoaReferencia.Equals(ObjectId.Parse(pessoaReferencia))));
        }

        /// <summary>
        /// An empty pessoasReferencia collection matches no instalment, because Contains is false
        /// for every PessoaReferencia.
        /// </summary>
        public static ISpecification<Parcelas.Pagamentos.ParcelaPagamento> PorPessoas(this ISpecification<Parcelas.Pagamentos.ParcelaPagamento> specification, IEnumerable<ObjectId> pessoasReferencia)
        {
            return specification.And(new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(x => pessoasReferencia.Contains(x.PessoaReferencia)));
        }

        /// <summary>
        /// Filters by creation time encoded in the MongoDB ObjectId rather than by a stored date
        /// field. GenerateNewId(DateTime) builds an id whose leading timestamp is the given moment,
        /// so Id comparisons order mainly by that timestamp, at one-second resolution.
        /// </summary>
        public static ISpecification<Parcelas.Pagamentos.ParcelaPagamento> PorInclusao(this ISpecification<Parcelas.Pagamentos.ParcelaPagamento> specification, DateTime dataInicial, DateTime dataFinal)
        {
            var directDataInicial = new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(s => s.Id >= ObjectId.GenerateNewId(dataInicial.Date));
            var directDataFinal = new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(s => s.Id <= ObjectId.GenerateNewId(dataFinal.ToFinalDia()));
            var specMesAno = directDataInicial.And(directDataFinal);
            return specification.And(specMesAno);
        }

        /// <summary>
        /// Both bounds are inclusive: an instalment issued at any time on dataInicial's calendar
        /// day passes the lower bound, because .Date drops the time of day.
        /// </summary>
        public static ISpecification<Parcelas.Pagamentos.ParcelaPagamento> PorEmissao(this ISpecification<Parcelas.Pagamentos.ParcelaPagamento> specification, DateTime dataInicial, DateTime dataFinal)
        {
            var dataEmissaoInicial = new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(s => s.DataEmissao >= dataInicial.Date);
            var dataEmissaoFinal = new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(s => s.DataEmissao <= dataFinal.ToFinalDia());
            var emissaoInicialFinal = dataEmissaoInicial.And(dataEmissaoFinal);

            return specification.And(emissaoInicialFinal);
        }

        /// <summary>
        /// Same ObjectId-timestamp range as PorInclusao, but the bounds keep the caller's time of
        /// day, so dataFinal at 09:00 excludes records created later that day.
        /// </summary>
        public static ISpecification<Parcelas.Pagamentos.ParcelaPagamento> PorEmissaoParaJornada(this ISpecification<Parcelas.Pagamentos.ParcelaPagamento> specification, DateTime dataInicial, DateTime dataFinal)
        {
            var directDataInicial = new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(s => s.Id >= ObjectId.GenerateNewId(dataInicial));
            var directDataFinal = new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(s => s.Id <= ObjectId.GenerateNewId(dataFinal));
            var specMesAno = directDataInicial.And(directDataFinal);
            return specification.And(specMesAno);
        }
        /// <summary>
        /// Inclusive Vencimento range over whole days, built the same way as PorEmissao.
        /// </summary>
        public static ISpecification<Parcelas.Pagamentos.ParcelaPagamento> PorVencimento(this ISpecification<Parcelas.Pagamentos.ParcelaPagamento> specification, DateTime dataInicial, DateTime dataFinal)
        {
            var dataInicialVencimento = new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(s => s.Vencimento >= dataInicial.Date);
            var dataFinalVencimento = new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(s => s.Vencimento <= dataFinal.ToFinalDia());
            var VenceInicialFinal = dataInicialVencimento.And(dataFinalVencimento);

            return specification.And(VenceInicialFinal);
        }

        /// <summary>
        /// Inclusive DataQuitacao range; instalments with no quitacao date do not meet these
        /// comparisons.
        /// </summary>
        public static ISpecification<Parcelas.Pagamentos.ParcelaPagamento> PorQuitacao(this ISpecification<Parcelas.Pagamentos.ParcelaPagamento> specification, DateTime dataInicial, DateTime dataFinal)
        {
            var dataQuitacaoInicial = new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(s => s.DataQuitacao >= dataInicial.Date);
            var dataQuitacaoFinal = new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(s => s.DataQuitacao <= dataFinal.ToFinalDia());
            var quitacaoInicialFinal = dataQuitacaoInicial.And(dataQuitacaoFinal);

            return specification.And(quitacaoInicialFinal);
        }

        /// <summary>
        /// Unlike PorQuitacao, the bounds are used exactly as passed, so time-of-day in either
        /// argument narrows the window.
        /// </summary>
        public static ISpecification<Parcelas.Pagamentos.ParcelaPagamento> PorQuitacaoParaJornada(this ISpecification<Parcelas.Pagamentos.ParcelaPagamento> specification, DateTime dataInicial, DateTime dataFinal)
        {
            var dataQuitacaoInicial = new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(s => s.DataQuitacao >= dataInicial);
            var dataQuitacaoFinal = new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(s => s.DataQuitacao <= dataFinal);
            var quitacaoInicialFinal = dataQuitacaoInicial.And(dataQuitacaoFinal);

            return specification.And(quitacaoInicialFinal);
        }

        /// <summary>
        /// Matches when at least one Historico entry's Data falls in the range; the other entries
        /// are not checked.
        /// </summary>
        public static ISpecification<Parcelas.Pagamentos.ParcelaPagamento> PorDataCompetenciaHistorico(this ISpecification<Parcelas.Pagamentos.ParcelaPagamento> specification, DateTime dataInicial, DateTime dataFinal)
        {
            var specDataCompetencia = new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(x => x.Historico.Any(s => s.Data >= dataInicial.Date && s.Data <= dataFinal.ToFinalDia()));
            return specification.And(specDataCompetencia);
        }

        /// <summary>
        /// Status is tested by the runtime type of Situacao, not by a code or string value.
        /// </summary>
        public static ISpecification<Parcelas.Pagamentos.ParcelaPagamento> PorSituacaoPendente(this ISpecification<Parcelas.Pagamentos.ParcelaPagamento> spec)
        {
            return spec.And(new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(x => x.Situacao is Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes.Pendente));
        }

        /// <summary>
        /// Pendente and due today or later; together with PorSituacaoAtrasada this splits Pendente
        /// at DateTime.Today, with a due date equal to today counted as not late.
        /// </summary>
        public static ISpecification<Parcelas.Pagamentos.ParcelaPagamento> PorSituacaoPendenteMasNaoAtrasada(this ISpecification<Parcelas.Pagamentos.ParcelaPagamento> spec)
        {
            return spec.And(new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(x => x.Situacao is Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes.Pendente && x.Vencimento >= DateTime.Today));
        }
        /// <summary>
        /// Any Historico entry with this PlanoContaCodigoUnico matches. Chained with
        /// PorCentroCusto, each Any is evaluated separately, so the two codes may come from
        /// different entries.
        /// </summary>
        public static ISpecification<Parcelas.Pagamentos.ParcelaPagamento> PorPlanoConta(this ISpecification<Parcelas.Pagamentos.ParcelaPagamento> specification, string planoContaReferencia)
        {
            var specHistorico = new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(x => x.Historico.Any(y => y.PlanoContaCodigoUnico.Equals(planoContaReferencia)));
            return specification.And(specHistorico);
        }

        public static ISpecification<Parcelas.Pagamentos.ParcelaPagamento> PorCentroCusto(this ISpecification<Parcelas.Pagamentos.ParcelaPagamento> specification, string centroCustoReferencia)
        {
            var specCentroCusto = new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(x => x.Historico.Any(y => y.CentroCustoCodigoUnico.Equals(centroCustoReferencia)));
            return specification.And(specCentroCusto);
        }

        /// <summary>
        /// Pendente with Vencimento strictly before today's local date.
        /// </summary>
        public static ISpecification<Parcelas.Pagamentos.ParcelaPagamento> PorSituacaoAtrasada(this ISpecification<Parcelas.Pagamentos.ParcelaPagamento> spec)
        {
            return spec.And(new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(x => x.Situacao is Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes.Pendente && x.Vencimento < DateTime.Today));
        }

        public static ISpecification<Parcelas.Pagamentos.ParcelaPagamento> PorSituacaoQuitada(this ISpecification<Parcelas.Pagamentos.ParcelaPagamento> spec)
        {
            return spec.And(new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(x => x.Situacao is Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes.Quitada));
        }

        public static ISpecification<Parcelas.Pagamentos.ParcelaPagamento> PorSituacaoEstornada(this ISpecification<Parcelas.Pagamentos.ParcelaPagamento> spec)
        {
            return spec.And(new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(x => x.Situacao is Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes.Estornada));
        }

        /// <summary>
        /// The comparison is inclusive and data is not truncated, so an instalment due exactly at
        /// data matches, and data's time of day counts.
        /// </summary>
        public static ISpecification<Parcelas.Pagamentos.ParcelaPagamento> PorVencimentoMenorQue(this ISpecification<Parcelas.Pagamentos.ParcelaPagamento> specification, DateTime data)
        {
            return specification.And(new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(s => s.Vencimento <= data));
        }

        /// <summary>
        /// Expands data to its whole calendar month: a date in February of a leap year gives day 1
        /// through day 29, with DaysInMonth handling month lengths and leap years.
        /// </summary>
        public static ISpecification<Parcelas.Pagamentos.ParcelaPagamento> PorVencimentoNoMes(this ISpecification<Parcelas.Pagamentos.ParcelaPagamento> specification, DateTime data)
        {
            var dataInicial = new DateTime(data.Year, data.Month, 1);
            var dataFinal = new DateTime(data.Year, data.Month, DateTime.DaysInMonth(data.Year, data.Month));

            var dataInicialVencimento = new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(s => s.Vencimento >= dataInicial);
            var dataFinalVencimento = new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(s => s.Vencimento <= dataFinal.ToFinalDia());
            var VenceInicialFinal = dataInicialVencimento.And(dataFinalVencimento);

            return specification.And(VenceInicialFinal);
        }


        /// <summary>
        /// A null, empty or whitespace contaReferencia ANDs a TrueSpecification, leaving the filter
        /// unchanged, so callers can pass an optional account without branching; otherwise the
        /// string must parse as an ObjectId.
        /// </summary>
        public static ISpecification<Parcelas.Pagamentos.ParcelaPagamento> PorConta(this ISpecification<Parcelas.Pagamentos.ParcelaPagamento> specification, string contaReferencia)
        {
            if (!string.IsNullOrWhiteSpace(contaReferencia))
                return specification.And(new DirectSpecification<Parcelas.Pagamentos.ParcelaPagamento>(x => x.ContaReferencia.Equals(ObjectId.Parse(contaReferencia))));
            return specification.And(new TrueSpecification<Parcelas.Pagamentos.ParcelaPagamento>());
        }
    }
}
