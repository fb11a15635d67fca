/*
 * Operation natures 1 to 11, each with an unaccented Portuguese label.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.Movimentacoes
{
    public enum TipoNaturezaoOperacao
    {
        [Description("Venda")]
        Venda = 1,
        [Description("Transferencia")]
        Transferencia = 2,
        [Description("Devolucao")]
        Devolucao = 3,
        [Description("Consignacao")]
        Consignacao = 4,
        [Description("Remessa")]
        Remessa = 5,
        [Description("Importacao")]
        Importacao = 6,
        [Description("Exportacao")]
        Exportacao = 7,
        [Description("Suframa")]
        Suframa = 8,
        [Description("Produtor Rural")]
        ProdutorRural = 9,
        [Description("Compra")]
        Compra = 10,
        [Description("Feira")]
        Feira = 11,
        /// <summary>
        /// These aliases add no values: CompraMercadoria is 10 and VendaMercadoria is 1, so a
        /// switch cannot list an alias and its target as separate cases.
        /// </summary>
        CompraMercadoria = Compra,
        VendaMercadoria = Venda,
    }
}
