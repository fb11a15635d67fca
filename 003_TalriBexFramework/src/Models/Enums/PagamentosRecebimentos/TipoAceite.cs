/*
 * Acceptance flag: Aceite 1 or NaoAceite 2; zero is unnamed.
 */
namespace TalriBex.Framework.Models.Enums.PagamentosRecebimentos
{
    public enum TipoAceite
    {
        Aceite = 1,
        NaoAceite = 2,
    }
}
