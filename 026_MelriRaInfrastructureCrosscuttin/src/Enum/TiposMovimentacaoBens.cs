namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The temporary movement of goods of an NFS-e.
    /// </summary>
    public enum TiposMovimentacaoBens
    {
        Nenhum = 0,
        Nenhuma = 1
    }
}
