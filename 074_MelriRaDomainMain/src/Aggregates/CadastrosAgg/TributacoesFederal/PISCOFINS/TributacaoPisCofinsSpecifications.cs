/*
 * Extension methods that narrow a TributacaoPISCOFINS specification by CST code, combining the
 * incoming specification with a new predicate through And.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using System.Diagnostics.CodeAnalysis;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS
{
    public static class TributacaoPisCofinsSpecifications
    {
        [SuppressMessage("ReSharper", "RedundantNameQualifier")]
        public static ISpecification<TributacaoPISCOFINS> PorCstEntrada(this ISpecification<TributacaoPISCOFINS> specification, int cstEntrada)
        {
            // Matches only when the entry CSTs of both COFINS and PIS equal the code; a record
            // whose two entry codes differ is excluded.
            return specification
                .And(new DirectSpecification<TributacaoPISCOFINS>(x =>
                    x.COFINSEntrada.CstPISCOFINS.Codigo == cstEntrada
                    && x.PISEntrada.CstPISCOFINS.Codigo == cstEntrada));
        }

        [SuppressMessage("ReSharper", "RedundantNameQualifier")]
        public static ISpecification<TributacaoPISCOFINS> PorCstSaida(this ISpecification<TributacaoPISCOFINS> specification, int cstEntrada)
        {
            // Same rule for the exit side: the parameter named cstEntrada is compared against the
            // Saida CSTs of both taxes.
            return specification
                .And(new DirectSpecification<TributacaoPISCOFINS>(x =>
                    x.COFINSSaida.CstPISCOFINS.Codigo == cstEntrada
                    && x.PISSaida.CstPISCOFINS.Codigo == cstEntrada));
        }
    }
}
