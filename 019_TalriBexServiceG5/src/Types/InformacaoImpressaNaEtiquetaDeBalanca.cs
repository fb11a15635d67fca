/*
 * Chooses weight (0) or price (1) for the scale label.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum InformacaoImpressaNaEtiquetaDeBalanca
    {
        [Description("Peso")]
        Peso = 0,
        [Description("Preço")]
        Preco = 1
    }
}
