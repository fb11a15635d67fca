/*
 * Read repository for Transferencia; all behaviour comes from RepositoryEmpresaRead, nothing is
 * overridden.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Transferencias;
using MelriRa.Infrastructure.Data.Core;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class TransferenciaRepositoryRead : RepositoryEmpresaRead<Transferencia>, ITransferenciaRepositoryRead
    {
    }
}
