namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of wheelset of a vehicle.
    /// </summary>
    public enum TipoRodado
    {
        Outros = 0
    }
}
