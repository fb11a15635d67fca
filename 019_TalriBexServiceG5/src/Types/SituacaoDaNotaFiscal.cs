/*
 * Each Description holds a one-character code, and the digit codes differ from the numeric values:
 * DocumentoDeUsoDenegado is 4 but carries "2", and DocumentoDeUsoInutilizado is 5 but carries "4".
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum SituacaoDaNotaFiscal
    {
        [Description("N")]
        DocumentoFiscalNormal,
        [Description("S")]
        DocumentoFiscalCancelado,
        [Description("E")]
        LancamentoExtemporaneoDeDocumentoFiscalNormal,
        [Description("X")]
        LancamentoExtemporaneoDeDocumentoFiscalCancelado,
        [Description("2")]
        DocumentoDeUsoDenegado,
        [Description("4")]
        DocumentoDeUsoInutilizado
    }
}
