/*
 * Abstract base whose subclasses supply an integer code and a description, handed as is to the
 * CodigoDescricao base constructor.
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
