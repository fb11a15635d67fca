/*
 * Landscape normal DANFE layout with code 2, implementing IOrientacaoDanfeNFe so it fits where
 * NF-e layouts are expected.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe
{
    public class DanfeNormalPaisagem : OrientacaoDanfe, IOrientacaoDanfeNFe
    {
        public DanfeNormalPaisagem() : base(2, "DANFE normal, paisagem")
        { }
    }
}
