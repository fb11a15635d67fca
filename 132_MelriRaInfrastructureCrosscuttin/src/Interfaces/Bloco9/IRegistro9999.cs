using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco9
{
    /// <summary>
    /// Record 9999: closing of the file, with its line count; the file writer fills in the counts.
    /// </summary>
    public interface IRegistro9999 : IRegistro
    {
    }
}
