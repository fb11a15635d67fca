/*
 * Marks whether ST operations occurred, with none at 0 and some at 1.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDeMovimentoST
    {
        SemOperacoesComST = 0,
        ComOperacoesDeST = 1
    }
}
