using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco9
{
    /// <summary>
    /// Registro 9900: registros do arquivo, one line per record code with its count; the file writer fills in the counts.
    /// </summary>
    public interface IRegistro9900 : IRegistro
    {
    }
}
