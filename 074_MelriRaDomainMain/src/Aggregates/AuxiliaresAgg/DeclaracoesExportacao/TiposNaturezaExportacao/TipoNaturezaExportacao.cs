/*
 * Declares a non-abstract CodigoDescricao subtype. Its public constructor passes the code and
 * description unchanged, so subclasses like Indireta choose both values.
 */
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposNaturezaExportacao
{
    public class TipoNaturezaExportacao : CodigoDescricao
    {
        public TipoNaturezaExportacao(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
