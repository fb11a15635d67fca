/*
 * Portrait normal DANFE layout with code 1, implementing IOrientacaoDanfeNFe so it fits where NF-e
 * layouts are expected.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe
{
    public class DanfeNormalRetrato : OrientacaoDanfe, IOrientacaoDanfeNFe
    {
        public DanfeNormalRetrato() : base(1, "DANFE normal, retrato")
        { }
    }
}
