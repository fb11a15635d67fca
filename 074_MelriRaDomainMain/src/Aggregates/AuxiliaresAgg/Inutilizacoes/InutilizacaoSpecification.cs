/*
 * Extension methods add filters to an ISpecification of Inutilizacao. Each method builds a
 * one-condition DirectSpecification from a lambda, wraps it together with the incoming
 * specification in a new AndSpecification, and returns that object. Because the result is again an
 * ISpecification of Inutilizacao, calls chain, for example spec.PorSituacao(s).PorNFe().
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes
{
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MelriRa.Infrastructure.Data.Core.Specification;
    using System.Runtime.CompilerServices;

    public static class InutilizacaoSpecification
    {
        ///////////
        /// <summary>
        ///     Filtra por situacao.
        /// </summary>
        ///
        ///////////
        /// <param name="specification">Especificação em execução.</param>
        /// <param name="situacao">Situacao a ser consultada.</param>
        ///
        ///////////
        /// <returns>Especificação resultante.</returns>
        ///
        ///////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Inutilizacao> PorSituacao(this ISpecification<Inutilizacao> specification, SituacaoInutilizacao situacao)
        {
            // The lambda captures the situacao argument, so each call yields a clause tied to the
            // value passed at that call.
            var clauseSpec = new DirectSpecification<Inutilizacao>(x => x.Situacao == situacao);
            // The incoming specification becomes the first operand. A new object is returned, and
            // the one passed in is left unchanged.
            return new AndSpecification<Inutilizacao>(specification, clauseSpec);
        }

        ///////////
        /// <summary>
        /// Filtra pelo NFCe
        /// </summary>
        ///
        ///////////
        /// <param name="specification">Especificação em execução.</param>
        ///
        ///////////
        /// <returns>Especificação resultante.</returns>
        ///
        ///////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Inutilizacao> PorNFCe(this ISpecification<Inutilizacao> specification)
        {
            // The lambda compares Modelo with the literal 65 by exact equality. Records whose
            // Modelo was set to any other number, for example through
            // InutilizacaoFactory.SetarModelo, do not match this clause.
            var clauseSpec = new DirectSpecification<Inutilizacao>(x => x.Modelo == 65);
            return new AndSpecification<Inutilizacao>(specification, clauseSpec);
        }

        ///////////
        /// <summary>
        /// Filtra pelo NFe
        /// </summary>
        ///
        ///////////
        /// <param name="specification">Especificação em execução.</param>
        ///
        ///////////
        /// <returns>Especificação resultante.</returns>
        ///
        ///////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Inutilizacao> PorNFe(this ISpecification<Inutilizacao> specification)
        {
            // This has the same shape as PorNFCe but compares with the literal 55. No other Modelo
            // value satisfies it.
            var clauseSpec = new DirectSpecification<Inutilizacao>(x => x.Modelo == 55);
            return new AndSpecification<Inutilizacao>(specification, clauseSpec);
        }
    }
}
