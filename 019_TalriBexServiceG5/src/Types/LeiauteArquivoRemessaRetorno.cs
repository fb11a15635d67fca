/*
 * Picks the CNAB240 (1) or CNAB400 (2) layout. The value 0 has no member.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum LeiauteArquivoRemessaRetorno
    {
        [Description("CNAB240")]
        Cnab240 = 1,
        [Description("CNAB400")]
        Cnab400 = 2
    }
}
