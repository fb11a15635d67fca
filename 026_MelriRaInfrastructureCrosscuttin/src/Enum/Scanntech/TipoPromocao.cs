/*
 * Kinds of a Scanntech promotion, each given an explicit value from 0 to 12 with no aliases, so
 * the numbers stay fixed if members are reordered.
 */
namespace MelriRa.Infrastructure.Crosscutting.Enum.Scanntech
{
    /// <summary>
    /// The kind of a Scanntech promotion.
    /// </summary>
    public enum TipoPromocao
    {
        DescontoValor = 0,
        DescontoPercentual = 1,
        LevaXPagaY = 2,
        OutroProdutoComDesconto = 3,
        OutroProdutoDeBrinde = 4,
        PrecoFixo = 5,
        Qualquer = 6,
        /// <summary>
        /// From here on, each name spells its rule with the letters N, M and H.
        /// </summary>
        Pague_N__Leve_M = 7,
        Em_N__Em_Cada_M__Ganhe_H_Porcento_De_Desconto = 8,
        Em_N__Leve_M = 9,
        Em_N__Pague_H_Reais = 10,
        Em_N__Ganhe_H_Porcento_De_Desconto = 11,
        Em_N__Ganhe_H__Reais_De_Desconto = 12
    }
}
