/*
 * The DANFE orientation with code 3 (simplified), tagged IOrientacaoDanfeNFe.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe
{
    public class DanfeSimplificado : OrientacaoDanfe, IOrientacaoDanfeNFe
    {
        public DanfeSimplificado() : base(3, "DANFE simplificado")
        { }
    }
}
