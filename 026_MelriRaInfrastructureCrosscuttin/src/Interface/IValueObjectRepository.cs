/*
 * Query contract over a collection of value objects. It counts the items matching an expression,
 * returns one page of matches (optionally ordered ascending by a key selector), and exposes every
 * item as a read-only collection in Dados.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{

    public interface IValueObjectRepository<TClass>
    {
        int Count(Expression<Func<TClass, bool>> expression);

        IEnumerable<TClass> Pesquisar(Expression<Func<TClass, bool>> expression, Int16 pagina, Int16 tamanho);

        IEnumerable<TClass> PesquisarAsc<TKey>(Expression<Func<TClass, bool>> expression, Func<TClass, TKey> orderBy, Int16 pagina, Int16 tamanho);

        IReadOnlyCollection<TClass> Dados { get; }
    }
}
