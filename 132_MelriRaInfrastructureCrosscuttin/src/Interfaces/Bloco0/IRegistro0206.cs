/*
 * Contract for 0206 entries under a 0200 item, holding only COD_COMB.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0206 : IRegistro
    {
        string COD_COMB { get; set; }
    }
}
