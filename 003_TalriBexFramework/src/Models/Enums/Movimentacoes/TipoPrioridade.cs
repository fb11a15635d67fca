/*
 * Priority ascending by value, Baixa 1 to Alta 3, so numeric comparison ranks it.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.Movimentacoes
{
    public enum TipoPrioridade
    {
        [Description("Baixa")]
        Baixa = 1,
        [Description("Normal")]
        Normal = 2,
        [Description("Alta")]
        Alta = 3,
    }
}
