namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    /// <summary>
    /// The payment line of an ECF file: an A2 that is also kept as a PAF-ECF record.
    /// </summary>
    public interface IRegistroA2PafEcf : IRegistroA2, IRegistroPafEcf
    {
    }
}
