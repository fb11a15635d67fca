/*
 * Selection setting derived from Selecao that stores a chosen item's reference and its display
 * text, plus a fixed label.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ProdutoServicoConsumacaoMinima : Selecao
    {
        public ProdutoServicoConsumacaoMinima(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Item para complemento de consumação mínima")
        {
        }
        /// <summary>
        /// With nothing chosen the reference is null and the display text is "Nenhum", so code that
        /// reads the reference must allow null.
        /// </summary>
        public ProdutoServicoConsumacaoMinima() : base(null, "Nenhum", "Item para complemento de consumação mínima") { }
    }
}
