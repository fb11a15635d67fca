using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco9
{
    /// <summary>
    /// Record 9990: closing of block 9, with the block's line count; the file writer fills in the counts.
    /// </summary>
    public interface IRegistro9990 : IRegistro
    {
    }
}
