/*
 * Reads Cotacao documents using only behaviour inherited from RepositoryRead, adding nothing.
 */
namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    using Domain.Main.Aggregates.ComprasAgg.Cotacoes;
    using Core;

    public class CotacaoRepositoryRead :
        RepositoryRead<Cotacao>, ICotacaoRepositoryRead
    {
    }
}
