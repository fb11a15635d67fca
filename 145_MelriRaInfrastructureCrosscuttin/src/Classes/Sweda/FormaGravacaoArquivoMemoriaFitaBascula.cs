namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Sweda
{
    /// <summary>
    /// How the Sweda library writes a memory file it reproduces; its number goes to the library as
    /// text.
    /// </summary>
    public enum FormaGravacaoArquivoMemoriaFitaBascula
    {
        Binario
    }
}
