namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// A movement imported into a fiscal document.
    /// </summary>
    public class ImportadoDocumentoFiscal : SituacaoMovimentacao
    {
        public ImportadoDocumentoFiscal() : base(16, "Importado documento fiscal", "#5F9EA0", "Importar documento fiscal")
        {
        }
    }
}
