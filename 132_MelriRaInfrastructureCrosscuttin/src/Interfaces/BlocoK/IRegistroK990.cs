/*
 * IRegistro record carrying a single int, QTD_LIN_K, and nothing else.
 */
#region

using MelriRa.Infrastructure.Crosscutting.File;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    public interface IRegistroK990 : IRegistro
    {
        int QTD_LIN_K { get; set; }
    }
}
