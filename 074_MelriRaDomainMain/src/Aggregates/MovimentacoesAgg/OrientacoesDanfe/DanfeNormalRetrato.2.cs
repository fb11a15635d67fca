/*
 * The DANFE orientation with code 1 (portrait), tagged IOrientacaoDanfeNFe.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe
{
    public class DanfeNormalRetrato : OrientacaoDanfe, IOrientacaoDanfeNFe
    {
        public DanfeNormalRetrato() : base(1, "DANFE normal, retrato")
        { }
    }
}
