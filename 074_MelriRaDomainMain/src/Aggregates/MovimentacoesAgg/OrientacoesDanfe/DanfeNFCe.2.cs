/*
 * The DANFE orientation with code 4, tagged IOrientacaoDanfeNFCe.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe
{
    public class DanfeNFCe : OrientacaoDanfe, IOrientacaoDanfeNFCe
    {
        public DanfeNFCe() : base(4, "DANFE NFC-e")
        { }
    }
}
