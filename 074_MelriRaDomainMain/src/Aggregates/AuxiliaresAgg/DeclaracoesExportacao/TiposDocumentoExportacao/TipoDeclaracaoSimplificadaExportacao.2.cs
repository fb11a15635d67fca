/*
 * Defines the simplified export-declaration document type, fixing code 2 and its label in the
 * base.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposDocumentoExportacao
{
    public class TipoDeclaracaoSimplificadaExportacao : TipoDocumentoExportacao
    {
        public TipoDeclaracaoSimplificadaExportacao()
            : base(2, "Declaração simplificada de exportação")
        { }
    }
}
