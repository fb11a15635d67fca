/*
 * Lists invoice status codes, pairing each integer value with a separate Descricao text.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Types {
    /// <summary>
    /// Values run 0 to 5, but the Descricao texts are letters or digits that do not match them, for
    /// example DocumentoDeUsoDenegado is 4 but carries "2".
    /// </summary>
    public enum SituacaoDaNotaFiscal {
        [Descricao("N")]
        DocumentoFiscalNormal = 0,
        [Descricao("S")]
        DocumentoFiscalCancelado = 1,
        [Descricao("E")]
        LancamentoExtemporaneoDeDocumentoFiscalNormal = 2,
        [Descricao("X")]
        LancamentoExtemporaneoDeDocumentoFiscalCancelado = 3,
        [Descricao("2")]
        DocumentoDeUsoDenegado = 4,
        [Descricao("4")]
        DocumentoDeUsoInutilizado = 5
    }
}
