/*
 * Read-only phone contacts: landline, mobile, fax and contact name.
 */
namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces
{
    public interface ITelefoneBase
    {
        string Telefone { get; }
        string Celular { get; }
        string Fax { get; }
        string Contato { get; }
    }
}
