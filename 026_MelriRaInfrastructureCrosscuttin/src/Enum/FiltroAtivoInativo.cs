namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Which records a search lists: active, inactive or both.
    /// </summary>
    public enum FiltroAtivoInativo
    {
        Ativo = 0,
        Inativo = 1
    }
}
