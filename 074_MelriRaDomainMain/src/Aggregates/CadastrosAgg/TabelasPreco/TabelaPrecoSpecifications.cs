/*
 * Adds a version filter to query specifications for price tables.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using System;
using System.Linq.Expressions;
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco
{
    public static class TabelaPrecoSpecifications
    {
        /// <summary>
        /// Returns the given specification joined by AND with Versao &gt; versao; with versao of 10
        /// seconds, a table at exactly 10 seconds does not match, while one at 11 seconds does.
        /// </summary>
        public static Specification<TabelaPreco> VersaoMaior(this ISpecification<TabelaPreco> specification, TimeSpan versao)
        {
            Expression<Func<TabelaPreco, bool>> expression = m => m.Versao > versao;
            DirectSpecification<TabelaPreco> rightSideSpecification = new DirectSpecification<TabelaPreco>(expression);
            AndSpecification<TabelaPreco> andSpecification = new AndSpecification<TabelaPreco>(specification, rightSideSpecification);

            return andSpecification;
        }
    }
}
