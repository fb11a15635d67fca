/*
 * Contract for one read-write string holding a manufacturing number.
 */
namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface INumeroFabricacao
    {
        string NumeroDeFabricacao { get; set; }
    }
}
