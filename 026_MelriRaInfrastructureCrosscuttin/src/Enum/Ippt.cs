namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Own or third-party production indicator (IPPT) of an item.
    /// </summary>
    public enum Ippt
    {
        Proprio,
        Terceiros
    }
}
