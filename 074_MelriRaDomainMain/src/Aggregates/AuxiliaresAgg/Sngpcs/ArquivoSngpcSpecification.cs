/*
 * Adds filters to an existing ArquivoSngpc specification. Each filter wraps the incoming
 * specification and a new predicate in an AndSpecification, so calls can be chained and every
 * condition must hold.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using System;
using System.Linq.Expressions;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs
{  
	public static class ArquivoSngpcSpecification
	{
        #region Específicas
        public static ISpecification<ArquivoSngpc> PorCodigoHash(this ISpecification<ArquivoSngpc> specification, String codigoHash)
        {
            // This is an exact, case-sensitive string match on the hash.
            return new AndSpecification<ArquivoSngpc>(specification, new DirectSpecification<ArquivoSngpc>((x=>x.CodigoHash.Equals(codigoHash))));
        }

        public static ISpecification<ArquivoSngpc> PorDataTransmissao(this ISpecification<ArquivoSngpc> specification, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<ArquivoSngpc>(specification, _PorDataTransmissao(dataInicial, dataFinal));
        }

        /// <summary>
        /// Both bounds are inclusive and compare full date and time. With dataFinal at the 31st
        /// 00:00, a transmission at 10:00 that day is excluded.
        /// </summary>
        private static ISpecification<ArquivoSngpc> _PorDataTransmissao(DateTime dataInicial, DateTime dataFinal)
        {
            var spDataInicial = new DirectSpecification<ArquivoSngpc>((s => (s.DataTransmissao >= dataInicial)));
            var spDataFinal= new DirectSpecification<ArquivoSngpc>((s => (s.DataTransmissao <= dataFinal)));

            return new AndSpecification<ArquivoSngpc>(spDataInicial, spDataFinal);
        }
        #endregion
    }
}
