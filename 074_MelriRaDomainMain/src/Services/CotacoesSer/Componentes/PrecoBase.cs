using MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes;

namespace MelriRa.Domain.Main.Services.CotacoesSer.Componentes
{
    /// <summary>
    /// Parcela base da apuração dos preços:
    /// o preço unitário ofertado pelo participante.
    /// </summary>
    public class PrecoBase : IComponenteCustoAquisicao
    {
        /// <summary>
        /// Order zero puts the offered unit price first, ahead of every share added or subtracted
        /// after it.
        /// </summary>
        public virtual int Ordem => 0;

        /// <summary>
        /// Always enabled, so every evaluation has at least this part.
        /// </summary>
        public virtual bool Habilitado(ConfiguracaoApuracaoCotacao configuracao) => true;

        public virtual ParcelaCustoApuracao Aplicar(ContextoCustoAquisicao contexto)
        {
            return new ParcelaCustoApuracao("Preço unitário", contexto.PrecoUnitario);
        }
    }
}
