/*
 * Builds query specifications that pick movement sequences by their runtime subtype, wrapping each
 * type test in a DirectSpecification. The parameterless methods start a new specification.
 * PorSequenciaCte and PorSequenciaMdfe are extension methods that narrow an existing specification
 * by AND-ing it with a subtype test, so they can be chained onto other filters.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    /// <summary>
    ///     Classe de especificação de sequências de movimentações
    /// </summary>
    public static class SequenciaMovimentacaoSpecification
    {
        #region Members

        /// <summary>
        ///     Recupera uma especificação para uma SequenciaNFe
        /// </summary>
        public static ISpecification<SequenciaMovimentacao> PorSequenciaNfe()
        {
            // The is test also accepts any class derived from SequenciaNFe, not only that exact
            // type.
            return new DirectSpecification<SequenciaMovimentacao>(x => x is SequenciaNFe);
        }

        /// <summary>
        ///     Recupera uma especificação para uma SequenciaNotaManual
        /// </summary>
        public static ISpecification<SequenciaMovimentacao> PorSequenciaNotaManual()
        {
            return new DirectSpecification<SequenciaMovimentacao>(x => x is SequenciaNotaManual);
        }

        public static ISpecification<SequenciaMovimentacao> PorSequenciaDav()
        {
            // Matches SequenciaDav instances and any subtype of it.
            return new DirectSpecification<SequenciaMovimentacao>(x => x is SequenciaDav);
        }

        public static ISpecification<SequenciaMovimentacao> PorSequenciaNfse()
        {
            // Matches SequenciaNFSe instances and any subtype of it.
            return new DirectSpecification<SequenciaMovimentacao>(x => x is SequenciaNFSe);
        }

        public static ISpecification<SequenciaMovimentacao> PorSequenciaCte(this ISpecification<SequenciaMovimentacao> specification)
        {
            // A sequence passes only if both the incoming specification and the SequenciaCTe type
            // test are satisfied.
            return new AndSpecification<SequenciaMovimentacao>(specification, new DirectSpecification<SequenciaMovimentacao>(x => x is SequenciaCTe));
        }

        public static ISpecification<SequenciaMovimentacao> PorSequenciaMdfe(this ISpecification<SequenciaMovimentacao> specification)
        {
            // Same narrowing as PorSequenciaCte, with SequenciaMDFe as the required type.
            return new AndSpecification<SequenciaMovimentacao>(specification, new DirectSpecification<SequenciaMovimentacao>(x => x is SequenciaMDFe));
        }

        public static ISpecification<SequenciaMovimentacao> PorSequenciaContrato(
            this ISpecification<SequenciaMovimentacao> specification)
        {
            // Matches SequenciaContrato instances and any subtype of it.
            return new DirectSpecification<SequenciaMovimentacao>(x => x is SequenciaContrato);
        }

        #endregion
    }
}
