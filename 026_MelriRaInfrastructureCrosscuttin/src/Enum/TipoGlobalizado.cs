namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Whether a CT-e is a grouped (globalizado) one; only Globalizado writes indGlobalizado.
    /// </summary>
    public enum TipoGlobalizado
    {
        Nenhum = 0,
        Globalizado = 1,
        NaoGlobalizado = Nenhum
    }
}
