namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of a transit guide of an agricultural document.
    /// </summary>
    public enum TipoGuiaTransito
    {
        Declaracao = 0
    }
}
