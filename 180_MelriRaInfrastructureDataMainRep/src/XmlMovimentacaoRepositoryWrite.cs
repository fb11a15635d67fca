/*
 * Write repository for XmlMovimentacao that declares nothing of its own and inherits all its write
 * behaviour from RepositoryBaseWrite.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.AggregatesMongoDb.MovimentacoesAgg;
using MelriRa.Infrastructure.Data.Core;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class XmlMovimentacaoRepositoryWrite : RepositoryBaseWrite<XmlMovimentacao>, IXmlMovimentacaoRepositoryWrite
    {
    }
}
