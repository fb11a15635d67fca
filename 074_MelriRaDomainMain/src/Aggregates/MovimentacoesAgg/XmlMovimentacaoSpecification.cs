/*
 * Builds a query specification that matches XmlMovimentacao records whose access key equals the
 * given string.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Domain.Main.AggregatesMongoDb.MovimentacoesAgg;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public static class XmlMovimentacaoSpecification
    {
        public static ISpecification<XmlMovimentacao> PorChaveAcesso(string chaveAcesso)
        {
            // String.Equals compares ordinally, so the match is exact and case-sensitive.
            return new DirectSpecification<XmlMovimentacao>(x => x.ChaveAcesso.Equals(chaveAcesso));
        }
    }
}
