using MelriRa.Domain.Main.AggregatesMongoDb.MovimentacoesAgg;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    /// <summary>
    /// Write repository of the stored XML of the movements.
    /// </summary>
    public interface IXmlMovimentacaoRepositoryWrite : IRepositoryWrite<XmlMovimentacao>
    {
    }
}
