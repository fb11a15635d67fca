/*
 * Point-of-sale kind with labels. Normal (0) is labeled Ecf, and the others are labeled Nfc-e, Sat
 * and Mfe.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoPontoDeVenda
    {
        [Description("Ecf")]
        Normal = 0,
        [Description("Nfc-e")]
        Nfce = 1,
        [Description("Sat")]
        Sat = 2,
        [Description("Mfe")]
        Mfe = 3,
    }
}
