using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.MovimentacoesVO.Ordenacoes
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
            new Ordenacao(1, "Data de emissão (crescente)", SortType.Ascending),
            new Ordenacao(2, "Data de emissão (decrescente)", SortType.Descending),
            new Ordenacao(3, "Número (crescente)", SortType.Ascending),
            new Ordenacao(4, "Número (decrescente)", SortType.Descending),
            new Ordenacao(5, "Pessoa (crescente)", SortType.Ascending),
            new Ordenacao(6, "Pessoa (decrescente)", SortType.Descending)
        };
    }
}
