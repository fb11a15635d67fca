/*
 * Contract for 0450 entries, implemented by Registro0450Default and found by TXT through
 * ObterRegistro0450PorTexto.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0450 : IRegistro
    {
        string COD_INF { get; set; }

        string TXT { get; set; }
    }
}
