/*
 * Price table operation: increase at 0, the default, or discount 1.
 */
namespace TalriBex.Framework.Models.Enums.TabelasPreco
{
    public enum TipoOperacao
    {
        Acrescimo = 0,
        Desconto = 1,
    }
}
