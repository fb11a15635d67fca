/*
 * Remittance and return file layouts: CNAB240 at 1 and CNAB400 at 2.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.PagamentosRecebimentos
{
    public enum TipoLayoutArquivoRemessaRetorno
    {
        [Description("CNAB240")]
        Cnab240 = 1,
        [Description("CNAB400")]
        Cnab400 = 2,
    }
}
