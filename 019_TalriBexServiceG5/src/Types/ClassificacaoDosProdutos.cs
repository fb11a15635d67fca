/*
 * Product classifications valued 0 to 9 with display texts on the first eight.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum ClassificacaoDosProdutos
    {
        [Description("Normal")]
        Normal = 0,

        [Description("Componente")]
        Componente = 1,

        [Description("Composição")]
        Composicao = 2,

        [Description("Combustível")]
        Combustivel = 3,

        [Description("Serial")]
        Serial = 4,

        [Description("Grade")]
        Grade = 5,

        [Description("Consumo próprio")]
        ConsumoProprio = 6,

        [Description("Medicamento")]
        Controlado = 7,
        /// <summary>
        /// Medicamento (8) and Relacionado (9) carry no Description attribute, so any description
        /// lookup finds none for them.
        /// </summary>
        Medicamento = 8,
        Relacionado = 9
    }
}
