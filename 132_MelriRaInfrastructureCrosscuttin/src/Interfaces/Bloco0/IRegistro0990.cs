/*
 * Contract for the 0990 closing record, which exposes only the block 0 line count.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0990 : IRegistro
    {
        int QTD_LIN_0 { get; set; }
    }
}
