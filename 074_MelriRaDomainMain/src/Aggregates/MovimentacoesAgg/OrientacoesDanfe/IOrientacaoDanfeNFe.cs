namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe
{
    /// <summary>
    /// Print layout offered for the NF-e.
    /// </summary>
    public interface IOrientacaoDanfeNFe
    {
    }
}
