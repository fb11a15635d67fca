/*
 * Read repository for XmlMovimentacao that declares no members, so all its reads come from
 * RepositoryRead.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.AggregatesMongoDb.MovimentacoesAgg;
using MelriRa.Infrastructure.Data.Core;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class XmlMovimentacaoRepositoryRead : RepositoryRead<XmlMovimentacao>, IXmlMovimentacaoRepositoryRead
    {
    }
}
