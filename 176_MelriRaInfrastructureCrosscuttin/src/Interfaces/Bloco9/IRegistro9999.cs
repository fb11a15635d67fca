using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco9
{
    /// <summary>
    /// Registro 9999: encerramento do arquivo digital, with the file's line count; the file writer fills in the counts.
    /// </summary>
    public interface IRegistro9999 : IRegistro
    {
    }
}
