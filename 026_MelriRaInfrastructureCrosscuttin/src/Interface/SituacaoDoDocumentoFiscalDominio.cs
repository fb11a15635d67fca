namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    /// <summary>
    /// Situation of an invoice in the accounting system's import layout, written as its code; the
    /// codes follow the fiscal document situations (SituacaoDoDocumentoFiscal): regular, late
    /// bookkeeping, cancelled, denied, voided numbering, complementary, special regime.
    /// </summary>
    public enum SituacaoDoDocumentoFiscalDominio
    {
        NotaFiscal = 0,
        NotaFiscalExtemporanea = 1,
        NotaFiscalCancelada = 2,
        NotaFiscalDenegada = 4,
        NotaFiscalInutilizada = 5,
        NotaFiscalEletronicaComplementar = 6,
        NotaFiscalExtemporaneaComplementar = 7,
        NotaFiscalRegimeEspecial = 8
    }
}
