namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The module a custom type belongs to.
    /// </summary>
    public enum ModuloTipoPersonalizado
    {
        None = 0,
        DavOs = 1
    }
}
