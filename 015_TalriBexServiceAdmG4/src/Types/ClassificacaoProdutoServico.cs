/*
 * Product and service classification. Normal through Servico take the values 0 to 6 and carry
 * Description texts; ConsumoProprio is described as "Consumo". Lote and Produto_Servico are fixed
 * at 7 and 8 and have no Description.
 */
using System.ComponentModel;

namespace TalriBex.ServiceAdmG4.Types
{
    public enum ClassificacaoProdutoServico
    {
        [Description("Normal")]
        Normal,
        [Description("Componente")]
        Componente,
        [Description("Composição")]
        Composicao,
        [Description("Serial")]
        Serial,
        [Description("Grade")]
        Grade,
        [Description("Consumo")]
        ConsumoProprio,
        [Description("Serviço")]
        Servico,
        Lote = 7,
        Produto_Servico = 8
    }
}
