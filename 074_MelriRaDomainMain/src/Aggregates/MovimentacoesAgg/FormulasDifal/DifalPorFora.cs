/*
 * DIFAL formula option for the outside or single-base calculation, passing fixed code 2 and its
 * description upward.
 */
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal
{
    public class DifalPorFora : FormulaDifal
    {
        public DifalPorFora() : base(2, "DIFAL por fora ou base única")
        { }
    }
}
