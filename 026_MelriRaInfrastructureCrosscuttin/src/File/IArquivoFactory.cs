namespace MelriRa.Infrastructure.Crosscutting.File
{
    /// <summary>
    /// Holds the one file of type T that a generator fills.
    /// </summary>
    public interface IArquivoFactory<out T>
    {
        T Arquivo { get; }
    }
}
