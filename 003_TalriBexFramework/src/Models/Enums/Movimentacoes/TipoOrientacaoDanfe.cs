/*
 * DANFE layouts valued 1, 2 and 4; an unchecked cast of 3 matches no member.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.Movimentacoes
{
    public enum TipoOrientacaoDanfe
    {
        [Description("DANFE normal, retrato")]
        DanfeNormalRetrato = 1,
        [Description("DANFE normal, paisagem")]
        DanfeNormalPaisagem = 2,
        [Description("DANFE NFC-e")]
        DanfeNfce = 4,
    }
}
