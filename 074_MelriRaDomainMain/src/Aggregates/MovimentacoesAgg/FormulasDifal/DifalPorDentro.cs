/*
 * DIFAL formula option for the inside or double-base calculation, passing fixed code 1 and its
 * description upward.
 */
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal
{
    public class DifalPorDentro : FormulaDifal
    {
        public DifalPorDentro() : base(1, "DIFAL por dentro ou base dupla")
        { }
    }
}
