/*
 * Read-only electronic contacts: main email, billing email and web address.
 */
namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces
{
    public interface IEnderecoEletronicoBase
    {
        string Email { get; }
        string Email_Boleto { get; }
        string Http { get; }
    }
}
