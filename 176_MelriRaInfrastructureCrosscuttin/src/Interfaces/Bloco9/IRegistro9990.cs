using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco9
{
    /// <summary>
    /// Registro 9990: encerramento do bloco 9, with the block's line count; the file writer fills in the counts.
    /// </summary>
    public interface IRegistro9990 : IRegistro
    {
    }
}
