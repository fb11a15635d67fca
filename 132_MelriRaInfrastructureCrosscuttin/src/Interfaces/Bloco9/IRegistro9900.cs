using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco9
{
    /// <summary>
    /// Record 9900: one line per record code of the file with its count; the file writer fills in the counts.
    /// </summary>
    public interface IRegistro9900 : IRegistro
    {
    }
}
