/*
 * Kinds of document for a J record, numbered from 1 with Portuguese labels. The value 0, which is
 * the enum's default, names no member.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoDocumentoRegistroJ
    {
        [Description("Nota manual")]
        NotaManual = 1,
        [Description("Nota fiscal eletrônica")]
        NotaFiscalEletronica = 2,
        [Description("Nota fiscal de consumidor eletrônica")]
        NotaFiscalConsumidorEletronica = 3,
    }
}
