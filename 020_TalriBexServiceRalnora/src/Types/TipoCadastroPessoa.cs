/*
 * Person registration role, from 0 (Nenhuma) through 6, one role per value.
 */
namespace TalriBex.ServiceRalnora.Types
{
    public enum TipoCadastroPessoa
    {
        Nenhuma = 0,
        Vendedor = 1,
        Tecnico = 2,
        Fornecedor = 3,
        Cliente = 4,
        Transportadora = 5,
        Funcionario = 6
    }
}
