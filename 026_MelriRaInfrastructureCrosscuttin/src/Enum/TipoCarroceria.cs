namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of body of a vehicle.
    /// </summary>
    public enum TipoCarroceria
    {
        NaoAplicavel = 0,
        Aberta = 1
    }
}
