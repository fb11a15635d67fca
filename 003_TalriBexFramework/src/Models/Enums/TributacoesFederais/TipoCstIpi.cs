/*
 * IPI tax code direction: entry at 0, the default, or exit 1.
 */
namespace TalriBex.Framework.Models.Enums.TributacoesFederais
{
    public enum TipoCstIpi
    {
        Entrada = 0,
        Saida = 1,
    }
}
