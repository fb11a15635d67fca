/*
 * Entity contract with a covariant identifier of any type and a read-only collection of search
 * strings.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Data.Core.Interfaces
{
    public interface IEntity<out TIdentifier> : IEntityBase
    {
        TIdentifier Id { get; }

        IReadOnlyCollection<string> InformacoesPesquisa { get; }
    }
}
