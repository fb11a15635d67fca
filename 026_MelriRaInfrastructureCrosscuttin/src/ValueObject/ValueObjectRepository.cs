using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject
{
    /// <summary>
    /// A repository of fixed value objects held in memory: the list of Dados, searched, counted and
    /// paged.
    /// </summary>
    public abstract class ValueObjectRepository<TClass> : IValueObjectRepository<TClass>
    {
        public abstract IReadOnlyCollection<TClass> Dados { get; }

        public int Count(Expression<Func<TClass, bool>> expression) => Dados.Count(expression.Compile());

        /// <summary>
        /// Page pagina (from 1) of tamanho items; a page below 1 is the first.
        /// </summary>
        public IEnumerable<TClass> Pesquisar(Expression<Func<TClass, bool>> expression, short pagina, short tamanho) =>
            Paginar(Dados.Where(expression.Compile()), pagina, tamanho);

        public IEnumerable<TClass> PesquisarAsc<TKey>(Expression<Func<TClass, bool>> expression, Func<TClass, TKey> orderBy, short pagina, short tamanho) =>
            Paginar(Dados.Where(expression.Compile()).OrderBy(orderBy), pagina, tamanho);

        private static IEnumerable<TClass> Paginar(IEnumerable<TClass> itens, short pagina, short tamanho) =>
            itens.Skip((Math.Max((int)pagina, 1) - 1) * tamanho).Take(tamanho).ToList();
    }
}
