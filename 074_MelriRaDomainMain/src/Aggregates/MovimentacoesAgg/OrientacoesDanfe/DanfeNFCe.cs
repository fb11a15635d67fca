/*
 * DANFE layout option for NFC-e with code 4, the only layout here implementing
 * IOrientacaoDanfeNFCe rather than IOrientacaoDanfeNFe.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe
{
    public class DanfeNFCe : OrientacaoDanfe, IOrientacaoDanfeNFCe
    {
        public DanfeNFCe() : base(4, "DANFE NFC-e")
        { }
    }
}
