namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Nature of the service tax operation; the number is written to the service invoice file.
    /// </summary>
    public enum NaturezaTributacaoIss
    {
        Tributavel = 1,
        None = 0
    }
}
