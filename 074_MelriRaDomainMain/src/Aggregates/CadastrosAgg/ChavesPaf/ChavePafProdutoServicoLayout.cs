/*
 * Builds the key text for a product or service by joining five of its values in a fixed order:
 * internal code, description, unit symbol, rounding/truncation indicator and own/third-party
 * production indicator.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf
{
    public class ChavePafProdutoServicoLayout : ChavePafLayout<ProdutoServico>
    {
        public ChavePafProdutoServicoLayout(ProdutoServico produtoServico)
            : base(produtoServico)
        {
        }

        public override string Layout
        {
            get
            {
                // The parts are joined with no separator, so the result changes if the order
                // changes. A null value formatted with "{0}" adds nothing. UnidadeMedida is
                // dereferenced, so it must not be null. Both indicator properties are cast
                // explicitly, and each cast's Indicador is what gets written.
                return string.Concat(string.Format("{0}", Entity.CodigoInterno),
                    string.Format("{0}", Entity.Descricao),
                    string.Format("{0}", Entity.UnidadeMedida.Sigla),
                    string.Format("{0}", ((IndicadorArredondamentoTruncamento) Entity.IndicadorArredondamentoTruncamento).Indicador),
                    string.Format("{0}", ((IndicadorProducaoPropriaTerceiro) Entity.IndicadorProducaoPropriaTerceiro).Indicador)
                    );
            }
        }
    }
}
