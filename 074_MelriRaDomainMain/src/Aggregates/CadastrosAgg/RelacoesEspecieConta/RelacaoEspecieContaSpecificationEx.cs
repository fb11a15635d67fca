/*
 * Extension methods that narrow a RelacaoEspecieConta specification by wrapping it in an
 * AndSpecification with one direct predicate, so calls can be chained and each adds one condition.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta
{
    public static class RelacaoEspecieContaSpecificationEx
    {
        public static ISpecification<RelacaoEspecieConta> PorCodigoEspeciePagamento(this ISpecification<RelacaoEspecieConta> specification, int codigoEspeciePagamento)
        {
            return new AndSpecification<RelacaoEspecieConta>(specification, new DirectSpecification<RelacaoEspecieConta>(x => x.CodigoEspeciePagamento.Equals(codigoEspeciePagamento)));
        }
        public static ISpecification<RelacaoEspecieConta> PorAdministradoraCartao(this ISpecification<RelacaoEspecieConta> specification, string administradoraReferencia)
        {
            // The administrator is given as text and converted by
            // HelperObjectId.TryParseReferencia inside the predicate before it is compared with
            // the stored ObjectId.
            return new AndSpecification<RelacaoEspecieConta>(specification, new DirectSpecification<RelacaoEspecieConta>((x => x.AdministradoraCartaoReferencia.Equals(HelperObjectId.TryParseReferencia(administradoraReferencia)))));
        }
    }
}
