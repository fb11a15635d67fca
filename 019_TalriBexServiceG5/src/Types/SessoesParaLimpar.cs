/*
 * Selects whether all sessions are cleared or only the closable ones.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum SessoesParaLimpar
    {
        Todas,
        QuePodemSerFechadas
    }
}
