/*
 * Defines the export-declaration document type with code 1 and its label.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposDocumentoExportacao
{
    public class TipoDeclaracaoExportacao : TipoDocumentoExportacao
    {
        public TipoDeclaracaoExportacao()
            : base(1, "Declaração de exportação")
        { }
    }
}
