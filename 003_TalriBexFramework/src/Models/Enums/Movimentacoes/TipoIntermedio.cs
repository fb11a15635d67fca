/*
 * Import intermediation forms valued 1 to 3; zero is unnamed.
 */
namespace TalriBex.Framework.Models.Enums.Movimentacoes
{
    public enum TipoIntermedio
    {
        ImportacaoPorContaPropria = 1,
        ImportacaoPorContaEOrdem = 2,
        ImportacaoPorEncomenda = 3,
    }
}
