/*
 * Its constructor is protected, so only derived classes or the class itself can create instances;
 * it forwards the integer code and description to CodigoDescricao.
 */
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposNaturezaExportacao
{
    public class TipoNaturezaExportacao : CodigoDescricao
    {
        protected TipoNaturezaExportacao(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
