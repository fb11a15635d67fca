/*
 * Module codes run from 10 to 100, and Nenhum is 100, so default(Modulo), zero, matches no member.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum Modulo
    {
        Pessoas = 10,
        ProdutosEServicos = 11,
        Objetos = 29,
        Clientes = 97,
        Fornecedores = 98,
        Transportes = 99,
        Nenhum = 100,
    }
}
