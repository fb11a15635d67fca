/*
 * One step in computing a quote's acquisition cost: Ordem gives its position, Habilitado checks
 * the configuration, and Aplicar returns its ParcelaCustoApuracao from the context.
 */
using MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes;

namespace MelriRa.Domain.Main.Services.CotacoesSer
{
    public interface IComponenteCustoAquisicao
    {
        int Ordem { get; }
        bool Habilitado(ConfiguracaoApuracaoCotacao configuracao);
        ParcelaCustoApuracao Aplicar(ContextoCustoAquisicao contexto);
    }
}
