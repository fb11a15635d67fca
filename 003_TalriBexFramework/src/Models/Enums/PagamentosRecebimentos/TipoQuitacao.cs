/*
 * Settlement kind: fully settled at 0, the default, or partial 1.
 */
namespace TalriBex.Framework.Models.Enums.PagamentosRecebimentos
{
    public enum TipoQuitacao
    {
        Quitado = 0,
        QuitadoParcial = 1,
    }
}
