/*
 * Entity keyed by a string that carries a long counter.
 */
namespace MelriRa.Infrastructure.Data.Core.Interfaces
{
    public interface ISequentialEntity : IEntity<string>
    {
        long Contador { get;}
    }
}
