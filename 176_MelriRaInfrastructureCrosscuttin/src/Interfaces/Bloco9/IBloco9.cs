/*
 * Declares Bloco 9, the file totals block, as four settable single-record properties: opening
 * record 9001 and records 9900, 9990 and 9999.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco9
{
    /// <summary>
    /// Bloco 9 – TOTALIZAÇÕES DO ARQUIVO REGISTROS
    /// </summary>
    public interface IBloco9 : IBloco
    {
        IRegistro9001 Registro9001 { get; set; }

        IRegistro9900 Registro9900 { get; set; }

        IRegistro9990 Registro9990 { get; set; }

        IRegistro9999 Registro9999 { get; set; }
    }
}
