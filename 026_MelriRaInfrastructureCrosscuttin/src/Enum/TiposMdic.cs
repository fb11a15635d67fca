namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The foreign trade registration of an NFS-e (MDIC).
    /// </summary>
    public enum TiposMdic
    {
        Nenhum = 0,
        Nenhuma = 1
    }
}
