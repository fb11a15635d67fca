/*
 * Simplified DANFE layout with code 3, implementing IOrientacaoDanfeNFe so it fits where NF-e
 * layouts are expected.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe
{
    public class DanfeSimplificado : OrientacaoDanfe, IOrientacaoDanfeNFe
    {
        public DanfeSimplificado() : base(3, "DANFE simplificado")
        { }
    }
}
