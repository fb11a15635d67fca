/*
 * Wraps a sequence of T that starts as an empty list, and AdicionarLista swaps in the given list
 * rather than appending to it.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Report.Models
{
    public class BaseImpresso<T>
    {
        public IEnumerable<T> Lista { get; set; }

        public BaseImpresso()
            => Lista = new List<T>();

        public void AdicionarLista(List<T> novaLista)
            => Lista = novaLista;
    }
}
