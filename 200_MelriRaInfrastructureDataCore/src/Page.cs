/*
 * Read-only page of query results holding page number, page size and items, each stored as given
 * without validation.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Infrastructure.Data.Core
{
    public class Page<TResult> : IPage<TResult>
    {
        public Page(short pagina, int tamanho, IEnumerable<TResult> lista)
        {
            Pagina = pagina;
            Tamanho = tamanho;
            Lista = lista;
        }

        public short Pagina { get; }
        public int Tamanho { get; }
        public IEnumerable<TResult> Lista { get; }
    }
}
