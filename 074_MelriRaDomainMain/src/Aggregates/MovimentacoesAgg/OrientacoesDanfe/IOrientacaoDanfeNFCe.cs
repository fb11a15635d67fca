namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe
{
    /// <summary>
    /// Print layout offered for the NFC-e.
    /// </summary>
    public interface IOrientacaoDanfeNFCe
    {
    }
}
