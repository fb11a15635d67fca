/*
 * Read repository for Moeda, with all behavior inherited from RepositoryRead.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Moedas;
using MelriRa.Infrastructure.Data.Core;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class MoedaRepositoryRead : RepositoryRead<Moeda>, IMoedaRepositoryRead
    {
    }
}
