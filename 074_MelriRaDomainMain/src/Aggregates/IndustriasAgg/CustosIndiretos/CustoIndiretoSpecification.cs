/*
 * Adds filters for indirect costs that extend an existing specification. Each method wraps the
 * incoming specification and a new lambda condition in an AndSpecification, so calls can be
 * chained and every added condition must also hold.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.CustosIndiretos
{
    /// <summary>
    ///     Custo Indireto Specification
    /// </summary>
    public static class CustoIndiretoSpecification
    {
        /// <summary>
        ///     For porId Diferente
        /// </summary>
        public static ISpecification<CustoIndireto> PorIdDiferente(this ISpecification<CustoIndireto> specification, string id)
        {
            // Keeps only items whose Id differs from the parsed reference, so the given record
            // itself is left out of the result.
            return new AndSpecification<CustoIndireto>(specification, new DirectSpecification<CustoIndireto>(x => !x.Id.Equals(HelperObjectId.TryParseReferencia(id))));
        }

        /// <summary>
        ///     For por Data Referencia
        /// </summary>
        public static ISpecification<CustoIndireto> PorDataReferencia(this ISpecification<CustoIndireto> specification, DateTime data)
        {
            // Compares against the first day of the given month at midnight. For example, the 17th
            // at 14:05 becomes the 1st at 00:00. A stored DataReferencia therefore matches only if
            // it holds exactly that midnight value.
            return new AndSpecification<CustoIndireto>(specification, new DirectSpecification<CustoIndireto>(x => x.DataReferencia.Equals(new DateTime(data.Year, data.Month, 1))));
        }
    }
}
