namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The foreign trade incentive of the service taker of an NFS-e.
    /// </summary>
    public enum TiposFomentoTomador
    {
        Nenhum = 0,
        Nenhuma = 1
    }
}
