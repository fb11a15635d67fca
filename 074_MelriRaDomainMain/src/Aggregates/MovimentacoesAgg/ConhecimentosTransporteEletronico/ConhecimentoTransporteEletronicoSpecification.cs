/*
 * Builds query filters for ConhecimentoTransporteEletronico records as specification objects that
 * wrap lambda predicates, so a data layer can combine them and run or translate them. Static
 * factories each create one DirectSpecification predicate. Extension methods chain onto an
 * existing specification by wrapping it in an AndSpecification together with one more predicate.
 * ObterSpecification and ObterAvancadoSpecification start from EntityBaseSpecification.All(),
 * optionally narrow by company, and then stack situation, type, date, destination and party
 * filters. Many of the filters treat an empty string or a zero code as "no filter".
 */
using System;
using System.Linq.Expressions;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public static class ConhecimentoTransporteEletronicoSpecification
    {
        /// <summary>
        /// Matches records whose EmpresaReferencia equals the parsed id. ObjectId.Parse sits inside
        /// the lambda, so a malformed idEmpresa raises its FormatException only when the predicate
        /// is evaluated or translated, not when this method returns.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorEmpresa(string idEmpresa)
        {
            return new DirectSpecification<ConhecimentoTransporteEletronico>(x => x.EmpresaReferencia == ObjectId.Parse(idEmpresa));
        }

        /// <summary>
        /// Company filter used by both entry points. A null or empty reference returns the given
        /// specification object itself, with no wrapper added. Any non-empty value adds an equality
        /// test on the parsed ObjectId.
        /// </summary>
        private static ISpecification<ConhecimentoTransporteEletronico> EmpRef(this ISpecification<ConhecimentoTransporteEletronico> specification, object empresaReferencia)
        {
            // The parameter is typed object but must hold a string or null; any other type throws
            // InvalidCastException here. A null passes through the cast and is treated as empty
            // below.
            string referencia = (string)empresaReferencia;
            if (!string.IsNullOrEmpty(referencia))
            {
                ISpecification<ConhecimentoTransporteEletronico> empresaRef = new AndSpecification<ConhecimentoTransporteEletronico>(specification,
                   new DirectSpecification<ConhecimentoTransporteEletronico>(x => x.EmpresaReferencia.Equals(ObjectId.Parse(referencia))));

                return empresaRef;
            }
            return specification;
        }


        /// <summary>
        /// Compares Situacao.Codigo directly, so a record with a null Situacao would throw if this
        /// lambda were compiled and run in memory. ObterSituacao instead guards against null for
        /// its code 99 case.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorSituacao(int codigoSituacao)
        {
            return new DirectSpecification<ConhecimentoTransporteEletronico>(x => x.Situacao.Codigo == codigoSituacao);
        }

        /// <summary>
        /// Adds an exact match on Numero to the given specification. It has no "zero means any"
        /// shortcut, so 0 filters for number 0.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorNumero(this ISpecification<ConhecimentoTransporteEletronico> specification, long numero)
        {
            return new AndSpecification<ConhecimentoTransporteEletronico>(specification,
                new DirectSpecification<ConhecimentoTransporteEletronico>(x => x.Numero == numero));
        }

        /// <summary>
        /// Exact match on Serie. A null or empty serie is compared as is and does not skip the
        /// filter.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorSerie(this ISpecification<ConhecimentoTransporteEletronico> specification, string serie)
        {
            return new AndSpecification<ConhecimentoTransporteEletronico>(specification,
                new DirectSpecification<ConhecimentoTransporteEletronico>(x => x.Serie == serie));
        }

        /// <summary>
        /// Chaining form of the static PorSituacao above; it reuses that predicate unchanged.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorSituacao(this ISpecification<ConhecimentoTransporteEletronico> specification, int codigoSituacao)
        {
            return new AndSpecification<ConhecimentoTransporteEletronico>(specification, PorSituacao(codigoSituacao));
        }

        public static ISpecification<ConhecimentoTransporteEletronico> ObterSpecification(SituacaoMovimentacao situacao, TipoCTePesquisa tipoCTe, string idEmpresa)
        {
            if (!(situacao is Todos))
            {
                return PorSituacao(EmpRef(EntityBaseSpecification<ConhecimentoTransporteEletronico>.All(), idEmpresa), situacao.Codigo).PorTipo(tipoCTe);
            }
            return EmpRef(EntityBaseSpecification<ConhecimentoTransporteEletronico>.All(), idEmpresa).PorTipo(tipoCTe);
        }

        /// <summary>
        /// Selects records by whether ConhecimentoTransporteEletronicoOutrosServicos is set.
        /// Completo adds nothing and Normal requires that property to be null.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorTipo(this ISpecification<ConhecimentoTransporteEletronico> specification, TipoCTePesquisa tipoCTe)
        {
            switch (tipoCTe)
            {
                case TipoCTePesquisa.Completo:
                    return specification;
                case TipoCTePesquisa.Normal:
                    return new AndSpecification<ConhecimentoTransporteEletronico>(specification,
                        new DirectSpecification<ConhecimentoTransporteEletronico>(cte => cte.ConhecimentoTransporteEletronicoOutrosServicos == null));
                // Every enum value other than Completo and Normal lands here, including values
                // added later, and requires ConhecimentoTransporteEletronicoOutrosServicos to be
                // non-null.
                default:
                    return new AndSpecification<ConhecimentoTransporteEletronico>(specification,
                        new DirectSpecification<ConhecimentoTransporteEletronico>(cte => cte.ConhecimentoTransporteEletronicoOutrosServicos != null));
            }
        }

        public static ISpecification<ConhecimentoTransporteEletronico> PorDataEmissao(DateTime dataInicial, DateTime dataFinal)
        {
            // The start bound drops the time of day. A dataInicial of 10:30 on some day starts the
            // range at 00:00 of that day, and the comparison is inclusive.
            ISpecification<ConhecimentoTransporteEletronico> dataEmissaoInicio = new DirectSpecification<ConhecimentoTransporteEletronico>(s => s.DataHoraEmissao >= dataInicial.Date);
            // The end bound is whatever HelperDate.ToFinalDia returns for dataFinal, and it is
            // also inclusive. The helper runs inside the lambda, when the predicate is evaluated.
            ISpecification<ConhecimentoTransporteEletronico> dataEmissaoFim = new DirectSpecification<ConhecimentoTransporteEletronico>(s => s.DataHoraEmissao <= HelperDate.ToFinalDia(dataFinal));
            return new AndSpecification<ConhecimentoTransporteEletronico>(dataEmissaoInicio, dataEmissaoFim);
        }

        /// <summary>
        /// Chaining form: ANDs the two-bound date range onto the given specification.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorDataEmissao(this ISpecification<ConhecimentoTransporteEletronico> specification, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<ConhecimentoTransporteEletronico>(specification, PorDataEmissao(dataInicial, dataFinal));
        }

        /// <summary>
        /// Filters by the Destinatario party. An empty or null reference still returns a new
        /// AndSpecification, paired with a TrueSpecification, so the result shape does not depend
        /// on the input.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorDestinatario(this ISpecification<ConhecimentoTransporteEletronico> specification, string pessoaReferencia)
        {
            // The predicate is built before the emptiness check, but it is used only when the
            // reference is non-empty. TryParseReferencia runs inside the lambda.
            ISpecification<ConhecimentoTransporteEletronico> destinatario = new DirectSpecification<ConhecimentoTransporteEletronico>(x => x.Destinatario.PessoaReferencia.Equals(pessoaReferencia.TryParseReferencia()));
            if (!string.IsNullOrEmpty(pessoaReferencia))
            {
                return new AndSpecification<ConhecimentoTransporteEletronico>(specification, destinatario);
            }
            return new AndSpecification<ConhecimentoTransporteEletronico>(specification, new TrueSpecification<ConhecimentoTransporteEletronico>());
        }

        /// <summary>
        /// Filters on the IBGE code of the start municipality. A code of 0 is read as "any
        /// municipality" and joins a TrueSpecification instead.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorMunicipioInicio(this ISpecification<ConhecimentoTransporteEletronico> specification, int codigoIbge)
        {
            ISpecification<ConhecimentoTransporteEletronico> municipio = new DirectSpecification<ConhecimentoTransporteEletronico>(x => x.MunicipioInicio.CodigoIbge.Equals(codigoIbge));
            if (codigoIbge != 0)
            {
                return new AndSpecification<ConhecimentoTransporteEletronico>(specification, municipio);
            }
            return new AndSpecification<ConhecimentoTransporteEletronico>(specification, new TrueSpecification<ConhecimentoTransporteEletronico>());
        }

        /// <summary>
        /// Same pattern as PorMunicipioInicio, but compares the IBGE code of the start
        /// municipality's Uf. Here too, 0 means no filter.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorUfInicio(this ISpecification<ConhecimentoTransporteEletronico> specification, int codigoIbge)
        {
            ISpecification<ConhecimentoTransporteEletronico> municipio = new DirectSpecification<ConhecimentoTransporteEletronico>(x => x.MunicipioInicio.Uf.CodigoIbge.Equals(codigoIbge));
            if (codigoIbge != 0)
            {
                return new AndSpecification<ConhecimentoTransporteEletronico>(specification, municipio);
            }
            return new AndSpecification<ConhecimentoTransporteEletronico>(specification, new TrueSpecification<ConhecimentoTransporteEletronico>());
        }

        /// <summary>
        /// Filters on the end municipality's IBGE code. ObterAvancadoSpecification passes its
        /// codigoIbgeMunicipioDestino here, so 0 there disables destination filtering.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorMunicipioFim(this ISpecification<ConhecimentoTransporteEletronico> specification, int codigoIbge)
        {
            ISpecification<ConhecimentoTransporteEletronico> municipio = new DirectSpecification<ConhecimentoTransporteEletronico>(x => x.MunicipioFim.CodigoIbge.Equals(codigoIbge));
            if (codigoIbge != 0)
            {
                return new AndSpecification<ConhecimentoTransporteEletronico>(specification, municipio);
            }
            return new AndSpecification<ConhecimentoTransporteEletronico>(specification, new TrueSpecification<ConhecimentoTransporteEletronico>());
        }

        /// <summary>
        /// Compares the IBGE code of the end municipality's Uf, and 0 again means no filter.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorUfFim(this ISpecification<ConhecimentoTransporteEletronico> specification, int codigoIbge)
        {
            ISpecification<ConhecimentoTransporteEletronico> municipio = new DirectSpecification<ConhecimentoTransporteEletronico>(x => x.MunicipioFim.Uf.CodigoIbge.Equals(codigoIbge));
            if (codigoIbge != 0)
            {
                return new AndSpecification<ConhecimentoTransporteEletronico>(specification, municipio);
            }
            return new AndSpecification<ConhecimentoTransporteEletronico>(specification, new TrueSpecification<ConhecimentoTransporteEletronico>());
        }

        /// <summary>
        /// Unlike the chaining overload, this has no emptiness check. PorPessoa calls it only after
        /// confirming that pessoaId is non-empty.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorDestinatario(string pessoaId)
        {
            return new DirectSpecification<ConhecimentoTransporteEletronico>(x => x.Destinatario.PessoaReferencia.Equals(pessoaId.TryParseReferencia()));
        }

        /// <summary>
        /// Remetente version of the party filter: an empty reference ANDs a TrueSpecification, and
        /// otherwise an equality test on Remetente.PessoaReferencia is added.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorRemetente(this ISpecification<ConhecimentoTransporteEletronico> specification, string pessoaReferencia)
        {
            ISpecification<ConhecimentoTransporteEletronico> remetente = new DirectSpecification<ConhecimentoTransporteEletronico>(x => x.Remetente.PessoaReferencia.Equals(pessoaReferencia.TryParseReferencia()));
            if (!string.IsNullOrEmpty(pessoaReferencia))
            {
                return new AndSpecification<ConhecimentoTransporteEletronico>(specification, remetente);
            }
            return new AndSpecification<ConhecimentoTransporteEletronico>(specification, new TrueSpecification<ConhecimentoTransporteEletronico>());
        }

        /// <summary>
        /// Single Remetente predicate with no emptiness check, used by PorPessoa.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorRemetente(string pessoaId)
        {
            return new DirectSpecification<ConhecimentoTransporteEletronico>(x => x.Remetente.PessoaReferencia.Equals(pessoaId.TryParseReferencia()));
        }

        /// <summary>
        /// Expedidor version of the party filter, following the same empty-means-true rule.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorExpedidor(this ISpecification<ConhecimentoTransporteEletronico> specification, string pessoaReferencia)
        {
            ISpecification<ConhecimentoTransporteEletronico> expedidor = new DirectSpecification<ConhecimentoTransporteEletronico>(x => x.Expedidor.PessoaReferencia.Equals(pessoaReferencia.TryParseReferencia()));
            if (!string.IsNullOrEmpty(pessoaReferencia))
            {
                return new AndSpecification<ConhecimentoTransporteEletronico>(specification, expedidor);
            }
            return new AndSpecification<ConhecimentoTransporteEletronico>(specification, new TrueSpecification<ConhecimentoTransporteEletronico>());
        }

        /// <summary>
        /// Single Expedidor predicate with no emptiness check, used by PorPessoa.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorExpedidor(string pessoaId)
        {
            return new DirectSpecification<ConhecimentoTransporteEletronico>(x => x.Expedidor.PessoaReferencia.Equals(pessoaId.TryParseReferencia()));
        }

        /// <summary>
        /// Recebedor version of the party filter, following the same empty-means-true rule.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorRecebedor(this ISpecification<ConhecimentoTransporteEletronico> specification, string pessoaReferencia)
        {
            ISpecification<ConhecimentoTransporteEletronico> recebedor = new DirectSpecification<ConhecimentoTransporteEletronico>(x => x.Recebedor.PessoaReferencia.Equals(pessoaReferencia.TryParseReferencia()));
            if (!string.IsNullOrEmpty(pessoaReferencia))
            {
                return new AndSpecification<ConhecimentoTransporteEletronico>(specification, recebedor);
            }
            return new AndSpecification<ConhecimentoTransporteEletronico>(specification, new TrueSpecification<ConhecimentoTransporteEletronico>());
        }

        /// <summary>
        /// Single Recebedor predicate with no emptiness check, used by PorPessoa.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorRecebedor(string pessoaId)
        {
            return new DirectSpecification<ConhecimentoTransporteEletronico>(x => x.Recebedor.PessoaReferencia.Equals(pessoaId.TryParseReferencia()));
        }

        /// <summary>
        /// Tomador version of the party filter. Unlike the static PorTomador below, this predicate
        /// does not test Tomador for null.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorTomador(this ISpecification<ConhecimentoTransporteEletronico> specification, string pessoaReferencia)
        {
            ISpecification<ConhecimentoTransporteEletronico> tomador = new DirectSpecification<ConhecimentoTransporteEletronico>(x => x.Tomador.PessoaReferencia.Equals(pessoaReferencia.TryParseReferencia()));
            if (!string.IsNullOrEmpty(pessoaReferencia))
            {
                return new AndSpecification<ConhecimentoTransporteEletronico>(specification, tomador);
            }
            return new AndSpecification<ConhecimentoTransporteEletronico>(specification, new TrueSpecification<ConhecimentoTransporteEletronico>());
        }

        public static ISpecification<ConhecimentoTransporteEletronico> PorTomador(string pessoaId)
        {
            // This is the only one of the five party predicates that checks its party for null
            // before reading PessoaReferencia. A record without a Tomador yields false here rather
            // than throwing in in-memory evaluation.
            return new DirectSpecification<ConhecimentoTransporteEletronico>(x => x.Tomador != null && x.Tomador.PessoaReferencia.Equals(pessoaId.TryParseReferencia()));
        }

        /// <summary>
        /// Generic combinators that let calls be written fluently, as PorPessoa does.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> Or(this ISpecification<ConhecimentoTransporteEletronico> specification,
            ISpecification<ConhecimentoTransporteEletronico> specification1)
        {
            return new OrSpecification<ConhecimentoTransporteEletronico>(specification, specification1);
        }

        public static ISpecification<ConhecimentoTransporteEletronico> And(this ISpecification<ConhecimentoTransporteEletronico> specification,
            ISpecification<ConhecimentoTransporteEletronico> specification1)
        {
            return new AndSpecification<ConhecimentoTransporteEletronico>(specification, specification1);
        }

        public static ISpecification<ConhecimentoTransporteEletronico> ObterAvancadoSpecification(SituacaoMovimentacao situacao, DateTime dataInicial,
            DateTime dataFinal, TipoCTePesquisa tipoCTe, int codigoIbgeMunicipioDestino, string idEmpresa, string pessoaId)
        {
            if (!(situacao is Todos))
            {
                return And(
                            PorMunicipioFim(
                            PorTipo(
                            PorSituacao(
                            PorDataEmissao(
                            EmpRef(EntityBaseSpecification<ConhecimentoTransporteEletronico>.All(), idEmpresa), dataInicial, dataFinal), situacao.Codigo), tipoCTe),
                            codigoIbgeMunicipioDestino), PorPessoa(pessoaId));
            }
            return And(
                   PorMunicipioFim(
                   PorTipo(
                   PorDataEmissao(
                   EmpRef(EntityBaseSpecification<ConhecimentoTransporteEletronico>.All(), idEmpresa), dataInicial, dataFinal), tipoCTe),
                   codigoIbgeMunicipioDestino), PorPessoa(pessoaId));
        }

        /// <summary>
        /// Matches a record when pessoaId appears in any one of five roles: Remetente,
        /// Destinatario, Expedidor, Recebedor or Tomador. The OR grouping here does not change the
        /// result, because OR is associative.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorPessoa(string pessoaId)
        {
            if (!string.IsNullOrEmpty(pessoaId))
            {
                return PorRemetente(pessoaId).Or(PorDestinatario(pessoaId))
                    .Or(PorExpedidor(pessoaId).Or(PorRecebedor(pessoaId)).Or(PorTomador(pessoaId)));
            }
            // A null or empty pessoaId means no party restriction, so the returned specification
            // accepts every record.
            ISpecification<ConhecimentoTransporteEletronico> pessoa = new TrueSpecification<ConhecimentoTransporteEletronico>();
            return pessoa;
        }

        /// <summary>
        /// Works like the chaining PorSituacao, except that it goes through ObterSituacao, so code
        /// 99 gets the special treatment there.
        /// </summary>
        public static ISpecification<ConhecimentoTransporteEletronico> PorSituacaoRelatorio(this ISpecification<ConhecimentoTransporteEletronico> specification, int codigoSituacao)
        {
            return new AndSpecification<ConhecimentoTransporteEletronico>(specification, new DirectSpecification<ConhecimentoTransporteEletronico>(ObterSituacao(codigoSituacao)));
        }

        /// <summary>
        /// Returns the raw expression so callers can wrap it themselves. ObterSituacao(3) yields
        /// Situacao.Codigo == 3, while ObterSituacao(99) yields Situacao != null and matches every
        /// record that has any situation set.
        /// </summary>
        public static Expression<Func<ConhecimentoTransporteEletronico, bool>> ObterSituacao(int codigoSituacao)
        {
            if (codigoSituacao == 99)
            {
                return (x => x.Situacao != null);
            }
            return (x => x.Situacao.Codigo == codigoSituacao);
        }
    }
}
