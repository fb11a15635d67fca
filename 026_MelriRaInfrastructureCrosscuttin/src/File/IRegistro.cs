namespace MelriRa.Infrastructure.Crosscutting.File
{
    /// <summary>
    /// One record of a layout file: its type code and the line it writes.
    /// </summary>
    public interface IRegistro
    {
        string REG { get; }

        string Layout();

        /// <summary>
        /// Marks whether the record's stored key still matches it; returns the record itself.
        /// </summary>
        IRegistro SetarChaveValida(bool valor);

        /// <summary>
        /// The lines that the record and the records it holds write, for the block's closing count.
        /// </summary>
        int Contador { get; }
    }
}
