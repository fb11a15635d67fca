/*
 * Read-only document numbers of a person: CPF, CNPJ, state registration and its state, RG with
 * issuing data, and SUFRAMA.
 */
namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces
{
    public interface IDocumentoBase
    {
        string Cpf { get; }
        string Cnpj { get; }
        string Ie { get;}
        string UfIe { get; }
        string Rg { get; }
        string Doc_Uf { get; }
        string Doc_Expedidor { get; }
        string Suframa { get; }
    }
}
