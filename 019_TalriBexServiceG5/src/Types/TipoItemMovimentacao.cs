/*
 * Item kinds for a stock movement, numbered 0–14. Members 0–8 carry labels, and 9–14 have none.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoItemMovimentacao { 
        /// <summary>
        /// Members 0, 1, 4, 5 and 6 all share the label Produto, so the label alone can't tell them
        /// apart.
        /// </summary>
        [Description("Produto")]
        ProdutoNormal = 0,
        [Description("Produto")]
        ProdutoComponente = 1,
        [Description("Composicao")]
        ProdutoComposicao = 2,
        [Description("Combustivel")]
        ProdutoCombustivel = 3,
        [Description("Produto")]
        ProdutoSerial = 4,
        [Description("Produto")]
        ProdutoGrade = 5,
        [Description("Produto")]
        ProdutoConsumoProprio = 6,
        [Description("Medicamento")]
        ProdutoControlado = 7,
        [Description("Servico")]
        Servico = 8,
        Combustivel = 9,
        GRADE = 10,
        LOTE = 11,
        Produto = 12,
        SERIAL = 13,
        Servicos = 14
    }
}
