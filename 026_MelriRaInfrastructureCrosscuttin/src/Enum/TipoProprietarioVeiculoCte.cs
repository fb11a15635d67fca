namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of owner of the vehicle of a CT-e.
    /// </summary>
    public enum TipoProprietarioVeiculoCte
    {
        TacAgregado = 0
    }
}
