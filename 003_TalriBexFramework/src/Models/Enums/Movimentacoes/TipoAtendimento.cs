/*
 * Service kind, internal at 1 or external at 2, each with a label.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.Movimentacoes
{
    public enum TipoAtendimento
    {
        [Description("Interno")]
        Interno = 1,
        [Description("Externo")]
        Externo = 2,
    }
}
