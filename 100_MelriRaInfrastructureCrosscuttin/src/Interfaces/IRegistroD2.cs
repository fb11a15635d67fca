/*
 * Minimal contract exposing only a DAV number, stored as long.
 */
namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroD2
    {
        long NumeroDoDav { get; set; }
    }
}
