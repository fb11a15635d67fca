namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The relationship between the parties of a service of an NFS-e.
    /// </summary>
    public enum TiposVinculoPrestacao
    {
        Nenhum = 0,
        Nenhuma = 1
    }
}
