/*
 * Adds a price table reference to the inherited filter fields for e-commerce synchronization
 * queries.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce
{
    [NullGuard(ValidationFlags.Properties)]
    public class FiltroSincronizacaoEcommerceDto : FiltroDto
    {
        public string TabelaPrecoReferencia { get; set; } = string.Empty;
    }
}
