/*
 * One contingency value, 9, reachable under two names through an alias.
 */
namespace TalriBex.Framework.Models.Enums.Configuracoes
{
    public enum TipoModalidadeContingenciaPadraoNfce
    {
        ContingenciaOffilineNfce = 9,
        ContingenciaOffLine = ContingenciaOffilineNfce,
    }
}
