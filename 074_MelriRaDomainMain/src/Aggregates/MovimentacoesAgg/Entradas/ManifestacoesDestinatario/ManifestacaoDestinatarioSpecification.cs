/*
 * Builds composable query specifications over ManifestacaoDestinatario entities: a lookup by
 * access key, a filter by situation code plus company, and extension methods that add a
 * history-situation condition or a date-range condition to an existing specification. Integer
 * codes from callers are turned into expression predicates by the private Situacao and
 * SituacaoHistorico switches. Codes those switches don't recognise become predicates that match
 * every entity. The extension methods wrap their input in AndSpecification, so filters can be
 * appended one after another.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatario;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using System;
using System.Linq;
using System.Linq.Expressions;
using AutorizadoUso = MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatario.AutorizadoUso;
using CienciaOperacao = MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatario.CienciaOperacao;
using ConfirmadaOperacao = MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatario.ConfirmadaOperacao;
using DesconhecidaOperacao = MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatario.DesconhecidaOperacao;
using DownloadXml = MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatario.DownloadXml;
using OperacaoNaoRealizada = MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatario.OperacaoNaoRealizada;
using XmlImportado = MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatario.XmlImportado;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatario
{
    public static class ManifestacaoDestinatarioSpecification
    {
        /// <summary>
        /// Numeric situation codes accepted by PorSituacaoEEmpresa and PorSituacaoHistorico.
        /// Changing a value changes which caller input selects each situation. Seven is not among
        /// them, so a code of 7 falls to the match-all default in both switches.
        /// </summary>
        private const int CodigoAutorizadoUso = 1;
        private const int CodigoConfirmadaOperacao = 2;
        private const int CodigoCienciaOperacao = 3;
        private const int CodigoDesconhecidaOperacao = 4;
        private const int CodigoOperacaoNaoRealizada = 5;
        private const int CodigoDownloadXml = 6;
        private const int CodigoXmlImportado = 8;

        /// <summary>
        /// Matches by equality of the access key string, with no trimming or case folding applied
        /// here.
        /// </summary>
        public static ISpecification<ManifestacaoDestinatario> PorChaveAcesso(string chaveAcesso)
        {
            return new DirectSpecification<ManifestacaoDestinatario>(x=> x.ChaveAcesso.Equals(chaveAcesso));
        }

        public static ISpecification<ManifestacaoDestinatario> PorSituacaoEEmpresa(int codigoSituacao,string empresaReferencia)
        {
            // An unrecognised codigoSituacao yields x => true. For example, codigoSituacao 0
            // leaves only the company specification built by AtivoPorEmpresa restricting the
            // result.
            var statusSpecification = new DirectSpecification<ManifestacaoDestinatario>(Situacao(codigoSituacao));
            var empresaSpecification = EntityEmpresaSpecification<ManifestacaoDestinatario>.AtivoPorEmpresa(empresaReferencia);

            return new AndSpecification<ManifestacaoDestinatario>(statusSpecification, empresaSpecification);
        }

        /// <summary>
        /// Adds a condition on the history list. Only codes 6 and 8 restrict anything; any other
        /// value ANDs in an always-true predicate, so the input filter's effect is unchanged.
        /// </summary>
        public static ISpecification<ManifestacaoDestinatario> PorSituacaoHistorico(this ISpecification<ManifestacaoDestinatario> specification, int situacaoHistorico)
        {
            return new AndSpecification<ManifestacaoDestinatario>(specification, new DirectSpecification<ManifestacaoDestinatario>(SituacaoHistorico(situacaoHistorico)));
        }

        private static Expression<Func<ManifestacaoDestinatario, bool>> SituacaoHistorico(int codigoSituacao)
        {
            switch (codigoSituacao)
            {
                case CodigoDownloadXml:
                    // Matches when at least one history entry has this code, whatever the entity's
                    // current Situacao is. An entity with an empty Historicos collection never
                    // matches.
                    return x => x.Historicos.Any(y => y.Situacao.Codigo.Equals(CodigoDownloadXml));

                case CodigoXmlImportado:
                    return x => x.Historicos.Any(y => y.Situacao.Codigo.Equals(CodigoXmlImportado));

                default:
                    return x => true;
            }
        }

        /// <summary>
        /// Tests the runtime type of the current Situacao object rather than a stored code, so this
        /// switch alone maps each code to its situation class.
        /// </summary>
        private static Expression<Func<ManifestacaoDestinatario, bool>> Situacao(int codigoSituacao)
        {
            switch (codigoSituacao)
            {
                case CodigoAutorizadoUso:
                    return x => x.Situacao is AutorizadoUso;

                case CodigoCienciaOperacao:
                    return x => x.Situacao is CienciaOperacao;

                case CodigoConfirmadaOperacao:
                    return x => x.Situacao is ConfirmadaOperacao;

                case CodigoDesconhecidaOperacao:
                    return x => x.Situacao is DesconhecidaOperacao;

                case CodigoOperacaoNaoRealizada:
                    return x => x.Situacao is OperacaoNaoRealizada;

                case CodigoDownloadXml:
                    return x => x.Situacao is DownloadXml;

                case CodigoXmlImportado:
                    return x => x.Situacao is XmlImportado;

                default:
                    return x => true;
            }
        }

        public static ISpecification<ManifestacaoDestinatario> PorTipoData(this ISpecification<ManifestacaoDestinatario> specification, DateTime dataInicial, DateTime dataFinal, int tipoData)
        {
            switch (tipoData)
            {
                // A tipoData of 0 filters on emission date and 1 on authorization date.
                case 0:
                    return specification.PorDataEmissao(dataInicial, dataFinal);
                case 1:
                    return specification.PorDataAutorizacao(dataInicial, dataFinal);
                default:
                    return new DirectSpecification<ManifestacaoDestinatario>(p => true);

            }
        }

        public static ISpecification<ManifestacaoDestinatario> PorDataEmissao(this ISpecification<ManifestacaoDestinatario> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // The lower bound is cut to midnight by .Date, so a dataInicial at 14:30 still admits
            // emissions from earlier that same day. The upper bound is the value ToFinalDia
            // returns for dataFinal, and both bounds are inclusive.
            var dataInicialSpec = new AndSpecification<ManifestacaoDestinatario>(specification, new DirectSpecification<ManifestacaoDestinatario>(s => s.DataHoraEmissao >= dataInicial.Date));
            var dataFinalSpec = new AndSpecification<ManifestacaoDestinatario>(specification, new DirectSpecification<ManifestacaoDestinatario>(s => s.DataHoraEmissao <= dataFinal.ToFinalDia()));

            return new AndSpecification<ManifestacaoDestinatario>(dataInicialSpec, dataFinalSpec);
        }

        public static ISpecification<ManifestacaoDestinatario> PorDataAutorizacao(this ISpecification<ManifestacaoDestinatario> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // Uses the same inclusive range as PorDataEmissao, applied to DataHoraAutorizacao
            // instead of DataHoraEmissao.
            var dataInicialSpec = new AndSpecification<ManifestacaoDestinatario>(specification, new DirectSpecification<ManifestacaoDestinatario>(s => s.DataHoraAutorizacao >= dataInicial.Date));
            var dataFinalSpec = new AndSpecification<ManifestacaoDestinatario>(specification, new DirectSpecification<ManifestacaoDestinatario>(s => s.DataHoraAutorizacao <= dataFinal.ToFinalDia()));

            return new AndSpecification<ManifestacaoDestinatario>(dataInicialSpec, dataFinalSpec);
        }
    }
}
