/*
 * Supplies a reusable query specification that selects reconciliation records whose Conciliado
 * flag is still false.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.ConciliacoesBancarias
{
    using System.Linq.Expressions;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MelriRa.Infrastructure.Data.Core.Specification;

    public static class ConciliacaoFinanceiraSpecifications
    {
        public static ISpecification<ConciliacaoFinanceira> PorNaoConciliada() => new DirectSpecification<ConciliacaoFinanceira>(x => x.Conciliado == false);
    }
}
