/*
 * Read-only transport data: vehicle plate, plate state and ANTT registration.
 */
namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces
{
    public interface ITransporteBase
    {
        string Placa { get; }
        string Uf_Placa { get; }
        string Antt { get; }
    }
}
