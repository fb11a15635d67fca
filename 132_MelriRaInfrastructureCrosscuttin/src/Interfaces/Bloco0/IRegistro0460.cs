/*
 * Contract for 0460 entries, implemented by Registro0460Default and found by TXT through
 * ObterRegistro0460PorTexto.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0460 : IRegistro
    {
        string COD_OBS { get; set; }

        string TXT { get; set; }
    }
}
