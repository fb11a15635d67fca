/*
 * Contract for the 0450 record: settable COD_INF and TXT text fields.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0
{
    public interface IRegistro0450 : IRegistro
    {
        string COD_INF { get; set; }
        string TXT { get; set; }
    }
}
