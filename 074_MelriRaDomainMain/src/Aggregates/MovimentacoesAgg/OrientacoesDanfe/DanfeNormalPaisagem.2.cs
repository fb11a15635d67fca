/*
 * The DANFE orientation with code 2 (landscape), tagged IOrientacaoDanfeNFe.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe
{
    public class DanfeNormalPaisagem : OrientacaoDanfe, IOrientacaoDanfeNFe
    {
        public DanfeNormalPaisagem() : base(2, "DANFE normal, paisagem")
        { }
    }
}
