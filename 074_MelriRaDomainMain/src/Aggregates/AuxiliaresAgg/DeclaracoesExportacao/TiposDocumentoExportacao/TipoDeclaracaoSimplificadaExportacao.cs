/*
 * Defines the TipoDocumentoExportacao value with code 2 and the description "Declaração
 * simplificada de exportação".
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposDocumentoExportacao
{
    public class TipoDeclaracaoSimplificadaExportacao : TipoDocumentoExportacao
    {
        public TipoDeclaracaoSimplificadaExportacao() : base(2, "Declaração simplificada de exportação")
        {
        }
    }
}
