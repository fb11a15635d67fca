/*
 * Builds query specifications that filter electronic fiscal manifests by company, situation code,
 * emission date range and access key. Single-filter methods return a DirectSpecification over one
 * property. The extension overloads AND a new filter onto an existing specification, so filters
 * can be chained starting from EntityBaseSpecification.All(). ObterSpecification combines the
 * company and situation filters.
 */
using System;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Infrastructure.Crosscutting.Model.SituacaoMDF;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    public static class ManifestoEletronicoDocumentoFiscalSpecification
    {
        /// <summary>
        /// ObjectId.Parse sits inside the predicate, so an invalid id string fails only when the
        /// predicate is evaluated or translated, not when this method returns.
        /// </summary>
        public static ISpecification<ManifestoEletronicoDocumentoFiscal> PorEmpresa(string idEmpresa)
        {
            return new DirectSpecification<ManifestoEletronicoDocumentoFiscal>(x =>  x.EmpresaReferencia == ObjectId.Parse(idEmpresa));
        }

        /// <summary>
        /// Receiver syntax such as All().PorEmpresa(id) can only bind to this overload, because the
        /// public PorEmpresa takes no specification. A null or empty id returns the input
        /// unchanged, so no company filter is applied. A non-string argument throws
        /// InvalidCastException at the cast.
        /// </summary>
        private static ISpecification<ManifestoEletronicoDocumentoFiscal> PorEmpresa(this ISpecification<ManifestoEletronicoDocumentoFiscal> specification, object empresaReferencia)
        {
            var idEmpresa = (string)empresaReferencia;

            if (!String.IsNullOrEmpty(idEmpresa))
                return new AndSpecification<ManifestoEletronicoDocumentoFiscal>(specification, new DirectSpecification<ManifestoEletronicoDocumentoFiscal>(x => x.EmpresaReferencia.Equals(ObjectId.Parse(idEmpresa))));

            return specification;
        }
        public static ISpecification<ManifestoEletronicoDocumentoFiscal> PorSituacao(int codigoSituacao)
        {
            return new DirectSpecification<ManifestoEletronicoDocumentoFiscal>(x => x.Situacao.Codigo == codigoSituacao);
        }

        public static ISpecification<ManifestoEletronicoDocumentoFiscal> PorSituacao(this ISpecification<ManifestoEletronicoDocumentoFiscal> specification, int codigoSituacao)
        {
            return new AndSpecification<ManifestoEletronicoDocumentoFiscal>(specification, PorSituacao(codigoSituacao));
        }

        public static ISpecification<ManifestoEletronicoDocumentoFiscal> PorDataEmissao(this ISpecification<ManifestoEletronicoDocumentoFiscal> specification, DateTime dataInicial , DateTime dataFinal)
        {
            return new AndSpecification<ManifestoEletronicoDocumentoFiscal>(specification, PorDataEmissao(dataInicial,dataFinal));
        }

        /// <summary>
        /// Both bounds are inclusive. The lower bound is cut to midnight by .Date, so a start of
        /// 14:30 still matches a manifest emitted at 08:00 that day. The upper bound comes from
        /// dataFinal.ToFinalDia().
        /// </summary>
        public static ISpecification<ManifestoEletronicoDocumentoFiscal> PorDataEmissao(DateTime dataInicial, DateTime dataFinal)
        {
            var data = new DirectSpecification<ManifestoEletronicoDocumentoFiscal>(s => s.DataHoraEmissao >= dataInicial.Date);
            var data2 = new DirectSpecification<ManifestoEletronicoDocumentoFiscal>(s => s.DataHoraEmissao <= dataFinal.ToFinalDia());

            return new AndSpecification<ManifestoEletronicoDocumentoFiscal>(data, data2);
        }

        public static ISpecification<ManifestoEletronicoDocumentoFiscal> ObterSpecification(SituacaoMovimentacao situacao,string idEmpresa)
        {
            if (situacao is Todos)
            {
                return EntityBaseSpecification<ManifestoEletronicoDocumentoFiscal>.All().PorEmpresa(idEmpresa);
            }
            else
                return EntityBaseSpecification<ManifestoEletronicoDocumentoFiscal>.All().PorEmpresa(idEmpresa).PorSituacao(situacao.Codigo);
        }

        /// <summary>
        /// Matches the stored access key with string.Equals, which is an exact, case-sensitive
        /// comparison.
        /// </summary>
        public static ISpecification<ManifestoEletronicoDocumentoFiscal> PorChaveAcesso(this ISpecification<ManifestoEletronicoDocumentoFiscal> specification, string chaveAcesso)
        {
            return new AndSpecification<ManifestoEletronicoDocumentoFiscal>(specification, new DirectSpecification<ManifestoEletronicoDocumentoFiscal>(x => x.ChaveAcesso.Equals(chaveAcesso)));
        }
    }
}
