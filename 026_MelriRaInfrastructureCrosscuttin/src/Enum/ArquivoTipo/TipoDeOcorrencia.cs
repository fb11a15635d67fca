namespace MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo
{
    /// <summary>
    /// Whether a record of a layout file must be present.
    /// </summary>
    public enum TipoDeOcorrencia
    {
        Obrigatorio = 0,
        Opcional = 1
    }
}
