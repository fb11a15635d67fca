/*
 * Builds query specifications over ManifestacaoDestinatarioCte. Static factories start a filter
 * from an access key, or from a situation code plus a company. Extension methods then chain
 * further conditions onto an existing specification by wrapping it in AndSpecification. Integer
 * codes are turned into expression predicates by two private switches. Codes those switches do not
 * recognise yield a predicate that matches every record.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatarioCte;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatarioCte
{
    public static class ManifestacaoDestinatarioCteSpecification
    {
        public static ISpecification<ManifestacaoDestinatarioCte> PorChaveAcesso(string chaveAcesso)
        {
            // Matches only records whose ChaveAcesso equals chaveAcesso through string.Equals.
            return new DirectSpecification<ManifestacaoDestinatarioCte>(x => x.ChaveAcesso.Equals(chaveAcesso));
        }

        public static ISpecification<ManifestacaoDestinatarioCte> PorSituacaoEEmpresa(int codigoSituacao, string empresaReferencia)
        {
            // An unrecognised codigoSituacao produces an always-true predicate, so the combined
            // result then filters by the company specification alone.
            var spec = new DirectSpecification<ManifestacaoDestinatarioCte>(ObterSituacao(codigoSituacao));

            var empresaSepecification = EntityEmpresaSpecification<ManifestacaoDestinatarioCte>.AtivoPorEmpresa(empresaReferencia);

            return new AndSpecification<ManifestacaoDestinatarioCte>(spec, empresaSepecification);
        }

        /// <summary>
        /// Leaves the incoming specification unchanged and returns a new one that ANDs it with a
        /// history condition.
        /// </summary>
        public static ISpecification<ManifestacaoDestinatarioCte> PorSituacaoHistorico(this ISpecification<ManifestacaoDestinatarioCte> specification, int situacaoHistorico)
        {
            return new AndSpecification<ManifestacaoDestinatarioCte>(specification, new DirectSpecification<ManifestacaoDestinatarioCte>(ObterSituacaoManifestacaoHistorico(situacaoHistorico)));
        }

        /// <summary>
        /// Only DownloadXml and XmlImportado are filtered. A record qualifies when any entry in
        /// Historicos carries that code, so a later situation does not exclude it. Any other code
        /// returns an always-true predicate.
        /// </summary>
        private static Expression<System.Func<ManifestacaoDestinatarioCte, bool>> ObterSituacaoManifestacaoHistorico(int situacao)
        {
            switch (situacao)
            {
                case (int) SituacoesManifestacaoDestinatarioCte.DownloadXml:
                    return x =>
                        x.Historicos.Any(
                            y => y.Situacao.Codigo.Equals((int) SituacoesManifestacaoDestinatarioCte.DownloadXml));
                case (int) SituacoesManifestacaoDestinatarioCte.XmlImportado:
                    return x =>
                        x.Historicos.Any(
                            y => y.Situacao.Codigo.Equals((int) SituacoesManifestacaoDestinatarioCte.XmlImportado));
                default:
                    return x => true;
            }
        }

        /// <summary>
        /// Tests the runtime type of the current Situacao rather than a stored code. The enum
        /// member and the class differ in the first two cases, e.g. ServicoNaoConfirmado selects
        /// ServicoEmDesacordo and CancelarServicoNaoConfirmado selects CancelarServicoEmDesacordo.
        /// </summary>
        private static Expression<System.Func<ManifestacaoDestinatarioCte, bool>> ObterSituacao(int situacao)
        {
            switch (situacao)
            {
                case (int) SituacoesManifestacaoDestinatarioCte.ServicoNaoConfirmado:
                    return x => x.Situacao is ServicoEmDesacordo;
                case (int) SituacoesManifestacaoDestinatarioCte.CancelarServicoNaoConfirmado:
                    return x => x.Situacao is CancelarServicoEmDesacordo;
                case (int) SituacoesManifestacaoDestinatarioCte.DownloadXml:
                    return x => x.Situacao is DownloadXml;
                case (int) SituacoesManifestacaoDestinatarioCte.XmlImportado:
                    return x => x.Situacao is XmlImportado;
                default:
                    return p => true;
            }
        }

        public static ISpecification<ManifestacaoDestinatarioCte> PorTipoData(this ISpecification<ManifestacaoDestinatarioCte> specification, DateTime dataInicial, DateTime dataFinal, int tipoData)
        {
            // A tipoData of 0 filters on the emission date and 1 on the authorisation date. Any
            // other value returns a new always-true specification that does not include the
            // incoming one.
            switch (tipoData)
            {
                case 0: // Emissao
                    return specification.PorDataEmissao(dataInicial, dataFinal);

                case 1: // Autorizacao
                    return specification.PorDataAutorizacao(dataInicial, dataFinal);

                default:
                    return new DirectSpecification<ManifestacaoDestinatarioCte>(p => true);
            }
        }

        public static ISpecification<ManifestacaoDestinatarioCte> PorDataEmissao(this ISpecification<ManifestacaoDestinatarioCte> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // The lower bound uses dataInicial.Date, so a start of 10:30 on some day still admits
            // records from that day's midnight onwards. The comparison is inclusive.
            var spec = new AndSpecification<ManifestacaoDestinatarioCte>(specification, new DirectSpecification<ManifestacaoDestinatarioCte>(s => s.DataHoraEmissao >= dataInicial.Date));

            // The upper bound is dataFinal.ToFinalDia(), also inclusive. Each half carries the
            // incoming specification, and the two halves are then ANDed together.
            var spec1 = new AndSpecification<ManifestacaoDestinatarioCte>(specification, new DirectSpecification<ManifestacaoDestinatarioCte>(s => s.DataHoraEmissao <= dataFinal.ToFinalDia()));

            return new AndSpecification<ManifestacaoDestinatarioCte>(spec, spec1);
        }

        public static ISpecification<ManifestacaoDestinatarioCte> PorDataAutorizacao(this ISpecification<ManifestacaoDestinatarioCte> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // Same inclusive range logic as PorDataEmissao, applied to DataHoraAutorizacao instead
            // of DataHoraEmissao.
            var spec = new AndSpecification<ManifestacaoDestinatarioCte>(specification, new DirectSpecification<ManifestacaoDestinatarioCte>(s => s.DataHoraAutorizacao >= dataInicial.Date));

            var spec1 = new AndSpecification<ManifestacaoDestinatarioCte>(specification, new DirectSpecification<ManifestacaoDestinatarioCte>(s => s.DataHoraAutorizacao <= dataFinal.ToFinalDia()));

            return new AndSpecification<ManifestacaoDestinatarioCte>(spec, spec1);
        }
    }
}
