/*
 * Builds query filters for physical fuel stock records. PorEmpresa supplies the starting filter,
 * and the extension methods each AND one more condition onto it. Calls can be chained, for example
 * PorEmpresa(id).PorData(d).PorEstoqueFisicoCombustivelInicial().
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using System;
using System.Linq.Expressions;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis
{
    public static class EstoqueFisicoCombustivelSpecification
    {
        public static ISpecification<EstoqueFisicoCombustivel> PorEmpresa(string idEmpresa)
        {
            // An empty or whitespace id gives a filter that matches every record. Any other id is
            // parsed inside the expression, so an invalid id throws only when the filter is
            // evaluated.
            if (!string.IsNullOrWhiteSpace(idEmpresa))
                return new DirectSpecification<EstoqueFisicoCombustivel>(x => x.EmpresaReferencia.Equals(MongoDB.Bson.ObjectId.Parse(idEmpresa)));

            return new TrueSpecification<EstoqueFisicoCombustivel>();
        }

        public static ISpecification<EstoqueFisicoCombustivel> PorData(this ISpecification<EstoqueFisicoCombustivel> specification, DateTime data)
        {
            // The range runs from midnight on the 1st to midnight on the last day. A February date
            // in a leap year gives the 1st to the 29th, and records later on the 29th than 00:00
            // fall outside it.
            var dataInicial = new DateTime(data.Year, data.Month, 1);
            var diasNoMes = DateTime.DaysInMonth(data.Year, data.Month);
            var dataFinal = new DateTime(data.Year, data.Month, diasNoMes);
            return new AndSpecification<EstoqueFisicoCombustivel>(specification, new DirectSpecification<EstoqueFisicoCombustivel>(x => x.Data >= dataInicial && x.Data <= dataFinal));
        }

        public static ISpecification<EstoqueFisicoCombustivel> PorEstoqueFisicoCombustivelInicial(this ISpecification<EstoqueFisicoCombustivel> specification)
        {
            // Selects only initial records, and PorEstoqueFisicoCombustivel selects the opposite
            // set, so together they split the records.
            return new AndSpecification<EstoqueFisicoCombustivel>(specification, new DirectSpecification<EstoqueFisicoCombustivel>(x => x is EstoqueFisicoCombustivelInicial));
        }

        public static ISpecification<EstoqueFisicoCombustivel> PorEstoqueFisicoCombustivel(this ISpecification<EstoqueFisicoCombustivel> specification)
        {
            return new AndSpecification<EstoqueFisicoCombustivel>(specification, new DirectSpecification<EstoqueFisicoCombustivel>(x => !(x is EstoqueFisicoCombustivelInicial)));
        }
    }
}
