using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject
{
    /// <summary>
    /// Every value object of a kind, from the repository that lists them.
    /// </summary>
    public static class ValueObjectService<TClass, TRepository> where TRepository : IValueObjectRepository<TClass>, new()
    {
        public static TRepository ValueObjectRepository { get; } = new TRepository();

        public static IReadOnlyCollection<TClass> ObterTodos() => ValueObjectRepository.Dados;
    }
}
