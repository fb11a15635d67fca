/*
 * Assigns sequence numbers to a day's sheets so they continue from the previous day's sheets. With
 * opcaoTipo 1 each sheet continues its own fuel's numbering, and with any other value all sheets
 * share one running sequence.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel
{
    public static class FolhaHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Numerar(this IEnumerable<Folha> folhas, IEnumerable<Folha> folhasDiaAnterior, int opcaoTipo)
        {
            // Each sheet gets the highest previous-day number for its fuel plus one; sheets of the
            // same fuel in this batch all receive that same number, and a fuel absent the day
            // before gets 2.
            if (opcaoTipo == 1)
            {
                foreach (Folha folha in folhas)
                {
                    int foliUltimoNumerado = folhasDiaAnterior.Where(x => x.CombustivelReferencia == folha.CombustivelReferencia).OrderBy(x => x.Numero).LastOrDefault()?.Numero ?? 1;
                    folha.SetarNumero(foliUltimoNumerado + 1);
                }
            }
            else
            {
                // This shares one counter across all fuels, so previous-day highest 5 gives 6, 7,
                // 8, and no previous sheets give 2, 3, 4.
                int foliUltimoNumerado = folhasDiaAnterior.OrderBy(x => x.Numero).LastOrDefault()?.Numero ?? 1;
                foreach (Folha folha in folhas)
                {
                    foliUltimoNumerado = foliUltimoNumerado + 1;
                    folha.SetarNumero(foliUltimoNumerado);
                }
            }
        }
    }
}
