/*
 * Read-write PAF-ECF identification contract for report number, name and version, the same three
 * members that IRegistroN2 declares separately.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroIdentificacaoPafEcfBase : IRegistro
    {
        string LaudoDoPafEcf { get; set;  }
        string NomeDoPafEcf { get; set;  }
        string VersaoDoPafEcf { get; set;  }
    }
}
