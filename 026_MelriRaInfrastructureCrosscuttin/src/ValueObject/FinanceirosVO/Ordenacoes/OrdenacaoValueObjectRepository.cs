using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Ordenacoes
{
    /// <summary>
    /// The orders the searches offer, by their code.
    /// </summary>
    public class OrdenacaoValueObjectRepository : ValueObjectRepository<Ordenacao>
    {
        /// <summary>
        /// Each field twice: ascending with an odd code, descending with the next even one.
        /// </summary>
        public override IReadOnlyCollection<Ordenacao> Dados => new List<Ordenacao>
        {
            new Ordenacao(1, "Vencimento (crescente)", SortType.Ascending),
            new Ordenacao(2, "Vencimento (decrescente)", SortType.Descending),
            new Ordenacao(3, "Documento (crescente)", SortType.Ascending),
            new Ordenacao(4, "Documento (decrescente)", SortType.Descending),
            new Ordenacao(5, "Data de quitação (crescente)", SortType.Ascending),
            new Ordenacao(6, "Data de quitação (decrescente)", SortType.Descending),
            new Ordenacao(7, "Data de emissão (crescente)", SortType.Ascending),
            new Ordenacao(8, "Data de emissão (decrescente)", SortType.Descending)
        };
    }
}
