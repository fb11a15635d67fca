/*
 * Contract for the 0990 record. Registro0990Default adds Contador to the stored QTD_LIN_0 when it
 * is read.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0
{
    public interface IRegistro0990 : IRegistro
    {
        int QTD_LIN_0 { get; set; }
    }
}
