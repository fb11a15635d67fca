/*
 * Read-write PAF-ECF report number, name and version, extending IRegistro directly.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroN2 : IRegistro
    {
        string LaudoDoPafEcf { get; set; }
        string NomeDoPafEcf { get; set; }
        string VersaoDoPafEcf { get; set; }
    }
}
