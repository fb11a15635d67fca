/*
 * Product or service kinds numbered 0 to 8, each with a Portuguese label. ProdutoNormal is 0 and
 * so the default.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoProdutoOuServico { 
        [Description("Produto normal")]
        ProdutoNormal = 0,
        /// <summary>
        /// This numbering differs from TipoItemMovimentacao (Servico is 1 here and 8 there), so
        /// values can't be cast directly between the two enums.
        /// </summary>
        [Description("Serviço")]
        Servico = 1,
        [Description("Componente")]
        Componente = 2,
        [Description("Composição")]
        Composicao = 3,
        [Description("Combustível")]
        Combustivel = 4,
        [Description("Serial")]
        Serial = 5,
        [Description("Grade")]
        Grade = 6, 
        [Description("Consumo próprio")]
        ConsumoProprio = 7,
        /// <summary>
        /// Controlado is labeled Medicamento rather than with a form of its own name.
        /// </summary>
        [Description("Medicamento")]
        Controlado = 8
    }
}
