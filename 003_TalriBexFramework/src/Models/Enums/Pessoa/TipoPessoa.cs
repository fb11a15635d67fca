/*
 * Person kinds start at 2, leaving 0 and 1 unnamed; twelve names cover four values, with
 * Consumidor 5 also reached through SEM_CPF_CNPJ and Nenhum.
 */
namespace TalriBex.Framework.Models.Enums.Pessoa
{
    public enum TipoPessoa
    {
        Fisica = 2,
        Juridica = 3,
        Estrangeira = 4,
        Consumidor = 5,
        PessoaFisica = Fisica,
        FISICA = Fisica,
        PessoaJuridica = Juridica,
        JURIDICA = Juridica,
        Empresa = Juridica,
        Estrangeiro = Estrangeira,
        SEM_CPF_CNPJ = Consumidor,
        Nenhum = Consumidor,
    }
}
