/*
 * Adds extension filters that narrow an existing Conta specification to subtypes carrying a given
 * account number or cedente code.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.StatuosBoletos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas
{
    public static class ContaSpecfication
    {
        [SuppressMessage("ReSharper", "AccessToModifiedClosureInCtor")]
        public static ISpecification<Conta> PorNumeroConta(this ISpecification<Conta> specification, string numeroConta)
        {
            // The is test comes first in the &&, so an account that is not an Agencia never
            // reaches the cast and simply fails the filter.
            return new AndSpecification<Conta>(specification, new DirectSpecification<Conta>(x => x is Agencia && ((Agencia)x).NumeroConta.Equals(numeroConta)));
        }

        [SuppressMessage("ReSharper", "AccessToModifiedClosureInCtor")]
        public static ISpecification<Conta> PorCodigoCedente(this ISpecification<Conta> specification, string codigoCedente)
        {
            // The same pattern applies here for AgenciaBoleto. Only those subtypes whose
            // CodigoCedente equals the argument match.
            return new AndSpecification<Conta>(specification, new DirectSpecification<Conta>(x => x is AgenciaBoleto && ((AgenciaBoleto)x).CodigoCedente.Equals(codigoCedente)));
        }
    }
}
