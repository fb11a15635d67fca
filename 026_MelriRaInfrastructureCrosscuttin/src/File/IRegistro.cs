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
        /// How many lines the record counts for in its file's totals, its children included.
        /// </summary>
        int Contador { get; }

        /// <summary>
        /// Marks whether the record's stored key still matches it; returns the record itself.
        /// </summary>
        IRegistro SetarChaveValida(bool valor);
    }
}
