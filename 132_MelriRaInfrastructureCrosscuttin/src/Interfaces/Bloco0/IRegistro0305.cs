/*
 * Contract for 0305 entries, held in a get-only list on 0001, with three string fields.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0305 : IRegistro
    {
        string COD_CCUS { get; set; }

        string FUNC { get; set; }

        string VIDA_UTIL { get; set; }
    }
}
