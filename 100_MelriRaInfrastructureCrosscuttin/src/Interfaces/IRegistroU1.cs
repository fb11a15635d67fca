using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    /// <summary>
    /// A type marker only; it adds no members.
    /// </summary>
    public partial interface IRegistroU1 : IRegistro
    {
    }
}
