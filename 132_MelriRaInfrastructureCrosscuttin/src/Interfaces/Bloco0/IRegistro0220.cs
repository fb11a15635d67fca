/*
 * Contract for 0220 entries under a 0200 item: a unit, a decimal FAT_CONV and a COD_BARRA.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0220 : IRegistro
    {
        string UNID_CONV { get; set; }

        decimal FAT_CONV { get; set; }

        string COD_BARRA { get; set; }
    }
}
