/*
 * Declares the abstract CodigoDescricao subtype for export document types. Its protected
 * constructor only forwards the code and description, so each concrete subclass fixes both values.
 */
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposDocumentoExportacao
{
    public abstract class TipoDocumentoExportacao : CodigoDescricao
    {
        protected TipoDocumentoExportacao(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
