/*
 * Declares the DIFAL formula codes and exposes a freshly built set with one instance per formula,
 * which ObterPorCodigo searches by Codigo.
 */
using MelriRa.Infrastructure.Crosscutting.Model;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal
{
    public static class FormulasDifal
    {
        public const int DifalPorDentro = 1;
        public const int DifalPorFora = 2;

        /// <summary>
        /// Retorna Lista imutavel das Formulas do Difal
        /// </summary>
        public static IReadOnlyCollection<FormulaDifal> Dados
        {
            get
            {
                // Rebuilt on every read, so no instance is shared between calls.
                return new HashSet<FormulaDifal>
                {
                    new DifalPorDentro(),
                    new DifalPorFora()
                };
            }
        }

        public static FormulaDifal ObterPorCodigo(int codigo)
        {
            // Yields null for an unmatched code, while FormulaDifalFactory defaults to
            // DifalPorFora.
            return Dados.FirstOrDefault(x => x.Codigo == codigo);
        }
    }
}
