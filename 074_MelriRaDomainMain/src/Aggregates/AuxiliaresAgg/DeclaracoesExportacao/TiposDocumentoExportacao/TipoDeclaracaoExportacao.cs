/*
 * Defines the TipoDocumentoExportacao value with code 1 and the description "Declaração de
 * exportação".
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposDocumentoExportacao
{
    public class TipoDeclaracaoExportacao : TipoDocumentoExportacao
    {
        public TipoDeclaracaoExportacao() : base(1, "Declaração de exportação")
        {
        }
    }
}
