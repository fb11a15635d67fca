/*
 * Extension methods that narrow a TributacaoIPI query. Each one wraps the incoming specification
 * and a new predicate in an AndSpecification, so calls chain and every condition must hold. For
 * example, spec.PorCstEntrada(3).PorCstSaida(7) matches only records whose entry CST code is 3 and
 * exit CST code is 7.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI
{
    public static class TributacaoIpiSpecifications
    {
        #region Specifications

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<TributacaoIPI> PorCstEntrada(this ISpecification<TributacaoIPI> specification, int cstEntrada)
        {
            return new AndSpecification<TributacaoIPI>(specification, new DirectSpecification<TributacaoIPI>(x => x.IpiEntrada.CstIPI.Codigo == cstEntrada));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<TributacaoIPI> PorCstSaida(this ISpecification<TributacaoIPI> specification, int cstSaida)
        {
            return new AndSpecification<TributacaoIPI>(specification, new DirectSpecification<TributacaoIPI>(x => x.IpiSaida.CstIPI.Codigo == cstSaida));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<TributacaoIPI> PorCodigoEnquadramentoEntrada(this ISpecification<TributacaoIPI> specification, int codigoEnquadramento)
        {
            // The null check makes records without an entry classification code fail this filter
            // instead of dereferencing null. The CST filters have no such guard on CstIPI.
            return new AndSpecification<TributacaoIPI>(specification, new DirectSpecification<TributacaoIPI>(x => x.IpiEntrada.CodigoEnquadramentoIPI != null && x.IpiEntrada.CodigoEnquadramentoIPI.Codigo == codigoEnquadramento));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<TributacaoIPI> PorCodigoEnquadramentoSaida(this ISpecification<TributacaoIPI> specification, int codigoEnquadramento)
        {
            return new AndSpecification<TributacaoIPI>(specification, new DirectSpecification<TributacaoIPI>(x => x.IpiSaida.CodigoEnquadramentoIPI != null && x.IpiSaida.CodigoEnquadramentoIPI.Codigo == codigoEnquadramento));
        }

        #endregion
    }
}
