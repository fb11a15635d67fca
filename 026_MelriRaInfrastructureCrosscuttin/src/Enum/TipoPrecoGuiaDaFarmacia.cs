namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The price of the pharmacy price guide a product takes.
    /// </summary>
    public enum TipoPrecoGuiaDaFarmacia
    {
        PrecoSugeridoPF = 0
    }
}
