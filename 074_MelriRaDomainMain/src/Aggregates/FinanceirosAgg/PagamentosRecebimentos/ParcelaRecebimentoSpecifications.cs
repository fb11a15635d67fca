/*
 * Extension methods that build query filters for receivable instalments (`ParcelaRecebimento`) by
 * chaining specifications. Each method takes the specification built so far and wraps it with one
 * new predicate: an `AndSpecification` narrows the result, and the single `OrSpecification` widens
 * it. The caller starts from a base specification and calls these methods in sequence, so the
 * final object is a tree in which the last call sits at the root. Predicates only capture their
 * arguments, so each lambda body, including any parsing or `DateTime.Today` inside it, runs when
 * the combined specification is evaluated, not when the method is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    /// <summary>
    /// Stateless, so calls can be chained in any order. The exception is
    /// `OrPorPessoaDocumentoFiscalReferencia`, where order changes the meaning.
    /// </summary>
    public static class ParcelaRecebimentoSpecifications
    {
        #region Filtros Basicos

        public static ISpecification<ParcelaRecebimento> PorPessoa(this ISpecification<ParcelaRecebimento> specification, string pessoaReferencia)
        {
            // `TryParseReferencia` sits inside the lambda, so the string is converted each time
            // the predicate is evaluated rather than once here.
            return new AndSpecification<ParcelaRecebimento>(specification, new DirectSpecification<ParcelaRecebimento>(x => x.PessoaReferencia.Equals(HelperObjectId.TryParseReferencia(pessoaReferencia))));
        }

        public static ISpecification<ParcelaRecebimento> OrPorPessoaDocumentoFiscalReferencia(this ISpecification<ParcelaRecebimento> specification, string pessoaReferencia)
        {
            // Unlike the other filters, this one ORs with everything chained before it. An
            // instalment that matches the earlier chain passes even if the person does not match,
            // and filters added after this call apply to the whole OR. The two branches check the
            // digital-wallet and card subtypes, which carry their own
            // `PessoaDocumentoFiscalReferencia`.
            return new OrSpecification<ParcelaRecebimento>(specification, new DirectSpecification<ParcelaRecebimento>
                                        (
                                            x =>
                                            (x as ParcelaRecebimentoCarteiraDigital).PessoaDocumentoFiscalReferencia.Equals(HelperObjectId.TryParseReferencia(pessoaReferencia))
                                            ||
                                            (x as ParcelaRecebimentoCartao).PessoaDocumentoFiscalReferencia.Equals(HelperObjectId.TryParseReferencia(pessoaReferencia))
                                        ));
        }

        public static ISpecification<ParcelaRecebimento> PorPessoas(this ISpecification<ParcelaRecebimento> specification, IEnumerable<ObjectId> pessoasReferencia )
        {
            // Membership test against the given ids. An empty collection matches no instalment.
            return new AndSpecification<ParcelaRecebimento>(specification, new DirectSpecification<ParcelaRecebimento>(x => pessoasReferencia.Contains(x.PessoaReferencia)));
        }

        public static ISpecification<ParcelaRecebimento> PorDocumento(this ISpecification<ParcelaRecebimento> specification, string documento)
        {
            return new AndSpecification<ParcelaRecebimento>(specification, new DirectSpecification<ParcelaRecebimento>(x => x.Documento.Equals(documento)));
        }

        public static ISpecification<ParcelaRecebimento> PorDataEmissao(this ISpecification<ParcelaRecebimento> specification, DateTime dataEmissao)
        {
            // Exact equality including the time of day. Use `PorDataEmissaoSemHora` when only the
            // calendar day matters.
            return new AndSpecification<ParcelaRecebimento>(specification, new DirectSpecification<ParcelaRecebimento>(x => x.DataEmissao.Equals(dataEmissao)));
        }

        public static ISpecification<ParcelaRecebimento> PorDataEmissaoSemHora(this ISpecification<ParcelaRecebimento> specification, DateTime dataEmissao)
        {
            // Builds a half-open day window: an input of day D at 15:30 gives D 00:00 inclusive up
            // to D+1 00:00 exclusive. This catches every emission time on D without depending on
            // an end-of-day constant.
            var dataInicio = dataEmissao.Date;

            var dataFim = dataInicio.AddDays(1);

            return new AndSpecification<ParcelaRecebimento>(specification, new DirectSpecification<ParcelaRecebimento>(x => x.DataEmissao >= dataInicio && x.DataEmissao < dataFim));
        }

        public static ISpecification<ParcelaRecebimento> PorOrdem(this ISpecification<ParcelaRecebimento> specification, Int32 ordem)
        {
            return new AndSpecification<ParcelaRecebimento>(specification, new DirectSpecification<ParcelaRecebimento>(x => x.Ordem.Equals(ordem)));
        }

        public static ISpecification<ParcelaRecebimento> PorSituacaoPendente(this ISpecification<ParcelaRecebimento> spec)
        {
            // Type test on the situation object. The overdue and not-overdue variants below split
            // this same set by due date.
            return new AndSpecification<ParcelaRecebimento>(spec, new DirectSpecification<ParcelaRecebimento>(x => x.Situacao is Pendente));
        } 

        public static ISpecification<ParcelaRecebimento> PorSituacaoPendenteMasNaoAtrasada(this ISpecification<ParcelaRecebimento> spec)
        {

            // Due today still counts as not overdue, because the comparison is `>=` against
            // midnight of the current day. `DateTime.Today` is read when the predicate runs.
            return new AndSpecification<ParcelaRecebimento>(spec, new DirectSpecification<ParcelaRecebimento>(x => x.Situacao is Pendente && x.Vencimento >= DateTime.Today));
        }

        public static ISpecification<ParcelaRecebimento> PorSituacaoAtrasada(this ISpecification<ParcelaRecebimento> spec)
        {

            // Complement of the method above within pending instalments: due strictly before
            // today's midnight. Together the two cover every pending instalment exactly once.
            return new AndSpecification<ParcelaRecebimento>(spec, new DirectSpecification<ParcelaRecebimento>(x => x.Situacao is Pendente && x.Vencimento < DateTime.Today));
        }

        public static ISpecification<ParcelaRecebimento> PorSituacaoEstornada(this ISpecification<ParcelaRecebimento> spec)
        {
            return new AndSpecification<ParcelaRecebimento>(spec, new DirectSpecification<ParcelaRecebimento>(x => x.Situacao is Estornada));
        }

        public static ISpecification<ParcelaRecebimento> PorSituacaoDiferenteEstornada(this ISpecification<ParcelaRecebimento> spec)
        {
            // Negated type test: every situation other than `Estornada` passes, including
            // `Pendente` and `Quitada`.
            return new AndSpecification<ParcelaRecebimento>(spec, new DirectSpecification<ParcelaRecebimento>(x => !(x.Situacao is Estornada)));
        }

        public static ISpecification<ParcelaRecebimento> PorSituacaoQuitada(this ISpecification<ParcelaRecebimento> spec)
        {
            return new AndSpecification<ParcelaRecebimento>(spec, new DirectSpecification<ParcelaRecebimento>(x => x.Situacao is Quitada));
        }
        
        public static ISpecification<ParcelaRecebimento> PorInclusao(this ISpecification<ParcelaRecebimento> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // Filters by creation time using the record id rather than a date field.
            // `ObjectId.GenerateNewId(DateTime)` builds an id whose leading bytes encode that
            // moment, so comparing ids orders records by creation second. The lower bound is
            // midnight of `dataInicial`, so its time of day is ignored.
            var paramSpec = new DirectSpecification<ParcelaRecebimento>(s => s.Id >= ObjectId.GenerateNewId(dataInicial.Date));

            // The upper bound comes from `dataFinal.ToFinalDia()`, and both bounds are inclusive.
            var paramSpec2 = new DirectSpecification<ParcelaRecebimento>(s => s.Id <= ObjectId.GenerateNewId(dataFinal.ToFinalDia()));

            var paramSpec3 = new AndSpecification<ParcelaRecebimento>(paramSpec, paramSpec2);

            return new AndSpecification<ParcelaRecebimento>(specification, paramSpec3);
        }

        public static ISpecification<ParcelaRecebimento> PorEmissao(this ISpecification<ParcelaRecebimento> specification, DateTime  dataInicial, DateTime dataFinal)
        { 
            // Emission-date range. The start is truncated to midnight, so a `dataInicial` at 14:00
            // still includes instalments emitted that morning. The end is taken from `ToFinalDia`.
            var paramSpec = new DirectSpecification<ParcelaRecebimento>(s => s.DataEmissao >= dataInicial.Date);

            var paramSpec2 = new DirectSpecification<ParcelaRecebimento>(s => s.DataEmissao <= dataFinal.ToFinalDia());

            var paramSpec3 = new AndSpecification<ParcelaRecebimento>(paramSpec, paramSpec2);

            return new AndSpecification<ParcelaRecebimento>(specification, paramSpec3);
        }

        public static ISpecification<ParcelaRecebimento> PorEmissaoParaJornada(this ISpecification<ParcelaRecebimento> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // Same id-based creation filter as `PorInclusao`, but the instants are used as given,
            // without truncating to midnight or calling `ToFinalDia`. This allows a window that
            // starts and ends at any time of day.
            var paramSpec = new DirectSpecification<ParcelaRecebimento>(s => s.Id >= ObjectId.GenerateNewId(dataInicial));

            var paramSpec2 = new DirectSpecification<ParcelaRecebimento>(s => s.Id <= ObjectId.GenerateNewId(dataFinal));

            var paramSpec3 = new AndSpecification<ParcelaRecebimento>(paramSpec, paramSpec2);

            return new AndSpecification<ParcelaRecebimento>(specification, paramSpec3);
        }

        public static ISpecification<ParcelaRecebimento> PorVencimento(this ISpecification<ParcelaRecebimento> specification, DateTime  dataInicial, DateTime dataFinal)
        { 
            // Due-date range with the same bounds as `PorEmissao`: midnight of the first day,
            // inclusive, through the value from `ToFinalDia`.
            var paramSpec = new DirectSpecification<ParcelaRecebimento>(s => s.Vencimento >= dataInicial.Date);

            var paramSpec2 = new DirectSpecification<ParcelaRecebimento>(s => s.Vencimento <= dataFinal.ToFinalDia());

            var paramSpec3 = new AndSpecification<ParcelaRecebimento>(paramSpec, paramSpec2);

            return new AndSpecification<ParcelaRecebimento>(specification, paramSpec3);
        }

        public static ISpecification<ParcelaRecebimento> PorQuitacao(this ISpecification<ParcelaRecebimento> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // Settlement-date range with day-based bounds, built the same way as the emission and
            // due-date filters.
            var paramSpec = new DirectSpecification<ParcelaRecebimento>(s => s.DataQuitacao >= dataInicial.Date);

            var paramSpec2 = new DirectSpecification<ParcelaRecebimento>(s => s.DataQuitacao <= dataFinal.ToFinalDia());

            var paramSpec3 = new AndSpecification<ParcelaRecebimento>(paramSpec, paramSpec2);

            return new AndSpecification<ParcelaRecebimento>(specification, paramSpec3);
        }

        public static ISpecification<ParcelaRecebimento> PorDataHoraQuitacao(this ISpecification<ParcelaRecebimento> specification, DateTime  dataInicial, DateTime dataFinal)
        {
            // Uses the exact instants given, so the time of day on both bounds matters.
            var paramSpec = new DirectSpecification<ParcelaRecebimento>(s => s.DataQuitacao >= dataInicial);

            var paramSpec2 = new DirectSpecification<ParcelaRecebimento>(s => s.DataQuitacao <= dataFinal);

            var paramSpec3 = new AndSpecification<ParcelaRecebimento>(paramSpec, paramSpec2);

            return new AndSpecification<ParcelaRecebimento>(specification, paramSpec3);
        }

        public static ISpecification<ParcelaRecebimento> PorQuitacaoParaJornada(this ISpecification<ParcelaRecebimento> specification, DateTime  dataInicial, DateTime dataFinal)
        {
            // Builds the same predicate as `PorDataHoraQuitacao`, with exact, untruncated,
            // inclusive bounds.
            var paramSpec = new DirectSpecification<ParcelaRecebimento>(s => s.DataQuitacao >= dataInicial);

            var paramSpec2 = new DirectSpecification<ParcelaRecebimento>(s => s.DataQuitacao <= dataFinal);

            var paramSpec3 = new AndSpecification<ParcelaRecebimento>(paramSpec, paramSpec2);

            return new AndSpecification<ParcelaRecebimento>(specification, paramSpec3);
        }

        #endregion Filtros Basicos

        public static ISpecification<ParcelaRecebimento> PorDataCompetenciaHistorico(this ISpecification<ParcelaRecebimento> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // Passes when at least one history entry's `Data` falls inside the day-based range. An
            // instalment with several matching entries is still returned once, and one with an
            // empty history never matches.
            var paramSpec = new DirectSpecification<ParcelaRecebimento>(x => x.Historico.Any(s => s.Data >= dataInicial.Date && s.Data <= dataFinal.ToFinalDia()));  

            return new AndSpecification<ParcelaRecebimento>(specification, paramSpec);
        }

        public static ISpecification<ParcelaRecebimento> PorVencimentoMenorQue(this ISpecification<ParcelaRecebimento> specification, DateTime data)
        {
            // Inclusive comparison with `data` as given, with no truncation. A due date equal to
            // `data` passes.
            var paramSpec = new DirectSpecification<ParcelaRecebimento>(s => s.Vencimento <= data);

            return new AndSpecification<ParcelaRecebimento>(specification, paramSpec);
        }

        public static ISpecification<ParcelaRecebimento> PorVencimentoNoMes(this ISpecification<ParcelaRecebimento> specification, DateTime  data)
        {
            // First day of `data`'s month at midnight. The day and time of `data` do not affect
            // the result.
            var dataInicial = new DateTime(data.Year, data.Month, 1);

            // Last day of the month via `DaysInMonth`. For a February in a leap year this gives
            // day 29, which is then widened by `ToFinalDia` below.
            var dataFinal = new DateTime(data.Year, data.Month, DateTime.DaysInMonth(data.Year, data.Month)); 

            var paramSpec = new DirectSpecification<ParcelaRecebimento>(s => s.Vencimento >= dataInicial);

            var paramSpec2 = new DirectSpecification<ParcelaRecebimento>(s => s.Vencimento <= dataFinal.ToFinalDia());

            var paramSpec3 = new AndSpecification<ParcelaRecebimento>(paramSpec, paramSpec2);

            return new AndSpecification<ParcelaRecebimento>(specification, paramSpec3);
        }

        public static ISpecification<ParcelaRecebimento> PorConta(this ISpecification<ParcelaRecebimento> specification, string contaReferencia)
        {
            // A null, empty or whitespace reference means no account filter. The chain still gets
            // a node, but it is a `TrueSpecification` that leaves the result unchanged.
            if (!string.IsNullOrWhiteSpace(contaReferencia))
            {
                // A non-blank string that is not a valid 24-hex-digit id makes `ObjectId.Parse`
                // throw. Because the call is inside the lambda, that happens when the predicate is
                // evaluated, not when this method runs.
                var spec = new DirectSpecification<ParcelaRecebimento>(x => x.ContaReferencia.Equals(ObjectId.Parse(contaReferencia)));

                return new AndSpecification<ParcelaRecebimento>(specification, spec);
            }
            else
            {
                return new AndSpecification<ParcelaRecebimento>(specification, new TrueSpecification<ParcelaRecebimento>());
            }
        }

        public static ISpecification<ParcelaRecebimento> PorTipo<T>( this ISpecification<ParcelaRecebimento> spec)
        {
            // Runtime type test with an unconstrained `T`. Instances of subclasses of `T` also
            // pass, and a `T` unrelated to `ParcelaRecebimento` matches nothing.
            return new AndSpecification<ParcelaRecebimento>(spec, new DirectSpecification<ParcelaRecebimento>(x => x is T));
        }

        public static ISpecification<ParcelaRecebimento> PorPlanoConta(this ISpecification<ParcelaRecebimento> specification, string planoContaReferencia)
        {
            // Matches if any history entry carries the given chart-of-accounts code, compared as
            // an ordinal string.
            var spec = new DirectSpecification<ParcelaRecebimento>(x => x.Historico.Any(y => y.PlanoContaCodigoUnico.Equals(planoContaReferencia)));

            return new AndSpecification<ParcelaRecebimento>(specification, spec);
        }

        public static ISpecification<ParcelaRecebimento> PorCentroCusto(this ISpecification<ParcelaRecebimento> specification, string centroCustoReferencia)
        {
            // Same any-entry rule as `PorPlanoConta`, applied to the cost-centre code.
            var spec = new DirectSpecification<ParcelaRecebimento>(x => x.Historico.Any(y => y.CentroCustoCodigoUnico.Equals(centroCustoReferencia)));

            return new AndSpecification<ParcelaRecebimento>(specification, spec);
        }

        public static ISpecification<ParcelaRecebimento> PorQuitacaoCartao(this ISpecification<ParcelaRecebimento> specification) 
        {
            // Looks only at full and partial settlement entries, because `OfType` skips every
            // other history type. A single settlement paid by card is enough, even if other
            // settlements on the same instalment used a different method.
            ISpecification<ParcelaRecebimento> spec =
                                                       new DirectSpecification<ParcelaRecebimento>
                                                       (
                                                           x =>
                                                           x.Historico.OfType<HistoricoQuitado>().Any(y => y.EspeciePagamento.EspecieRecebimento is Cartao)
                                                           ||
                                                           x.Historico.OfType<HistoricoQuitadoParcial>().Any(y => y.EspeciePagamento.EspecieRecebimento is Cartao)
                                                        );

            return new AndSpecification<ParcelaRecebimento>(specification, spec);
        }

        public static ISpecification<ParcelaRecebimento> PorQuitacaoCarteiraDigital(this ISpecification<ParcelaRecebimento> specification)
        {
            // Same shape as the card filter, testing for the digital-wallet payment method.
            ISpecification<ParcelaRecebimento> spec =
                                                        new DirectSpecification<ParcelaRecebimento>
                                                        (
                                                            x =>
                                                            x.Historico.OfType<HistoricoQuitado>().Any(y => y.EspeciePagamento.EspecieRecebimento is CarteiraDigital)
                                                            ||
                                                            x.Historico.OfType<HistoricoQuitadoParcial>().Any(y => y.EspeciePagamento.EspecieRecebimento is CarteiraDigital)
                                                        );

            return new AndSpecification<ParcelaRecebimento>(specification, spec);
        }

        public static ISpecification<ParcelaRecebimento> PorQuitacaoBoleto(this ISpecification<ParcelaRecebimento> specification)
        {
            // Same shape as the card filter, testing for the `Boleto` payment method. Full and
            // partial settlements are both checked, so an instalment partly paid by boleto also
            // matches.
            ISpecification<ParcelaRecebimento> spec =
                                                        new DirectSpecification<ParcelaRecebimento>
                                                        (
                                                            x =>
                                                            x.Historico.OfType<HistoricoQuitado>().Any(y => y.EspeciePagamento.EspecieRecebimento is Boleto)
                                                            ||
                                                            x.Historico.OfType<HistoricoQuitadoParcial>().Any(y => y.EspeciePagamento.EspecieRecebimento is Boleto)
                                                        );

            return new AndSpecification<ParcelaRecebimento>(specification, spec);
        }
    }
}
