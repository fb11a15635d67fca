/*
 * Wraps a sequence of search results. A default value of this struct has Resultados null.
 */
using System.Collections.Generic;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public struct ResultadoPesquisa<TEntity>
    {
        public IEnumerable<TEntity> Resultados { get; private set; }

        public ResultadoPesquisa(IEnumerable<TEntity> resultados)
        {
            Resultados = resultados;
        }
    }
}
