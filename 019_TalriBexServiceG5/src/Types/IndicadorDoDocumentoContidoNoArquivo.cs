/*
 * Codes the kind of document a file holds, from 0 to 9. It can be an original, a transcription by
 * source (1 to 4), or one of books, control maps, guides, accounting books and extracts.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDoDocumentoContidoNoArquivo
    {
        DocumentoOriginalEmitidoEmArquivo = 0,
        TranscricaoDeDocumentosDeEmissaoPropria = 1,
        TranscricaoDeDocumentosEmitidosPorTerceiros = 2,
        TranscricaoDeDocumentosCapturadosPorDigitalizacao = 3,
        TranscricaoDeDocumentosEmitidosEmEquipamentoEspecializado = 4,
        LivrosDeResultadosEObrigacoes = 5,
        LivrosEMapasDeControle = 6,
        GuiasDeInformacoesEconomicoFiscais = 7,
        LivrosDaContabilidade = 8,
        ExtratosDeDocumentos = 9
    }
}
