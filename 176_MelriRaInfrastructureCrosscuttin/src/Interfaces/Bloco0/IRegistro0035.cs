/*
 * Contract for the 0035 record: three settable text fields, COD_SCP, DESC_SCP and INF_COMP.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0
{
    public interface IRegistro0035 : IRegistro
    {
        string COD_SCP { get; set; }
        string DESC_SCP { get; set; }
        string INF_COMP { get; set; }
    }
}
