/*
 * Writes Cotacao documents using only behaviour inherited from RepositoryBaseWrite, adding
 * nothing.
 */
namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    using Domain.Main.Aggregates.ComprasAgg.Cotacoes;
    using Core;

    public class CotacaoRepositoryWrite:
        RepositoryBaseWrite<Cotacao>, ICotacaoRepositoryWrite
    {
    }
}
