/*
 * Adds ObterRegistroPafNfce, which returns another IRegistro, to the base record contract.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroPafEcf : IRegistro
    {
        IRegistro ObterRegistroPafNfce();
    }
}
