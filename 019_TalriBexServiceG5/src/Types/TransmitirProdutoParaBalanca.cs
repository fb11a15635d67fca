/*
 * Scale transmission flag whose labels are single characters: '*' for Sim and a space for Nao. Sim
 * is 0 and so the default.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TransmitirProdutoParaBalanca
    {
        [Description("*")]
        Sim = 0,
        [Description(" ")]
        Nao = 1,
    }
}
