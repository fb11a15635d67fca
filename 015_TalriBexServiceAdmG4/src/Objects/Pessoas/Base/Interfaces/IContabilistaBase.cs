/*
 * Read-only accountant registration: the CRC and the state tied to it.
 */
namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces
{
    public interface IContabilistaBase
    {
        string Crc { get; }
        string UfCrc { get; }
    }
}
