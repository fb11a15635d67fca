/*
 * Extension methods that add budget filters to an existing ISpecification. Each method either
 * returns the input unchanged or wraps it in an AndSpecification with one more condition. This
 * lets calls chain, e.g. spec.PorSituacao(c).PorPeriodo(a, b, t).PorPessoa(p).
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.Orcamentos
{
    public static class OrcamentoIndustriaSpecification
    {
        #region Metodos

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrcamentoIndustria> PorSituacao(this ISpecification<OrcamentoIndustria> specification, int codigo)
        {
            // Two codes are handled apart from the plain code match.
            switch (codigo)
            {
                // Code 20 doesn't match Situacao.Codigo. It picks budgets whose Situacao is an
                // Aguardando instance and whose validity is before today's date.
                case 20:
                    return new AndSpecification<OrcamentoIndustria>(specification, new DirectSpecification<OrcamentoIndustria>(x => x.Situacao is Aguardando && x.DataHoraValidade < DateTime.Today));

                case 99:
                    // Code 99 adds no condition, so every budget the incoming specification
                    // accepts stays in.
                    return specification;

                default:
                    // Any other code matches Situacao.Codigo exactly; for example, 5 keeps only
                    // budgets whose status code is 5.
                    return new AndSpecification<OrcamentoIndustria>(specification, new DirectSpecification<OrcamentoIndustria>(x => x.Situacao.Codigo == codigo));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrcamentoIndustria> PorPeriodo(this ISpecification<OrcamentoIndustria> specification, DateTime dataInicial, DateTime dataFinal, TipoFiltroDataOrcamentoIndustria tipoData)
        {
            switch (tipoData)
            {
                case TipoFiltroDataOrcamentoIndustria.DataEmissao:
                    // The lower bound is cut to midnight of dataInicial, so a start of 10:30 still
                    // includes budgets issued earlier that day. The upper bound is whatever
                    // ToFinalDia returns for dataFinal.
                    return new AndSpecification<OrcamentoIndustria>(specification, new DirectSpecification<OrcamentoIndustria>(x => x.DataHoraEmissao >= dataInicial.Date && x.DataHoraEmissao <= dataFinal.ToFinalDia()));

                case TipoFiltroDataOrcamentoIndustria.DataValidade:
                    return new AndSpecification<OrcamentoIndustria>(specification, new DirectSpecification<OrcamentoIndustria>(x => x.DataHoraValidade >= dataInicial.Date && x.DataHoraValidade <= dataFinal.ToFinalDia()));

                // An enum value other than the two handled throws instead of silently skipping the
                // date filter.
                default: throw new ArgumentOutOfRangeException(nameof(tipoData), tipoData, null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrcamentoIndustria> PorPessoa(this ISpecification<OrcamentoIndustria> specification, string pessoaReferencia)
        {
            // A null or empty reference adds a TrueSpecification in place of a person condition.
            // Otherwise the string is parsed with TryParseReferencia and compared against
            // PessoaReferencia.
            return string.IsNullOrEmpty(pessoaReferencia) ? new AndSpecification<OrcamentoIndustria>(specification, new TrueSpecification<OrcamentoIndustria>()) : new AndSpecification<OrcamentoIndustria>(specification, new DirectSpecification<OrcamentoIndustria>(x => x.PessoaReferencia.Equals(HelperObjectId.TryParseReferencia(pessoaReferencia))));
        }

        #endregion
    }
}
