/*
 * Codes are 1, 2 and 4, so zero, the default, matches no member.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum TipoProdutoOuServico
    {
        Produto = 1,
        Servico = 2,
        Composicao = 4,
    }
}
