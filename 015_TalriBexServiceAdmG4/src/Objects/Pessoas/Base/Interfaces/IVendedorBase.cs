/*
 * Salesperson contract that adds an integer internal code to all collaborator fields.
 */
namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces
{
    public interface IVendedorBase : IColaboradorBase
    {
        int CodigoInterno { get; }
    }
}
