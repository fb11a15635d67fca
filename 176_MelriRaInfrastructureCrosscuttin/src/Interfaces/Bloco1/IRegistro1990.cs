/*
 * Contract for the 1990 record, holding only the count QTD_LIN_1.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco1
{
    public interface IRegistro1990 : IRegistro
    {
        int QTD_LIN_1 { get; set; }
    }
}
