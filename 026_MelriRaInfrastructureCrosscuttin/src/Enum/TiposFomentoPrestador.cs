namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The foreign trade incentive of the service provider of an NFS-e.
    /// </summary>
    public enum TiposFomentoPrestador
    {
        Nenhum = 0,
        Nenhuma = 1
    }
}
