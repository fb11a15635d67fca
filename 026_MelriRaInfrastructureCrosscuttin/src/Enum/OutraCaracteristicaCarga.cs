namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Another characteristic of the cargo of a CT-e.
    /// </summary>
    public enum OutraCaracteristicaCarga
    {
        CargaGeral = 0
    }
}
