/*
 * Entity event subclass that only forwards its entity to the base constructor.
 */
namespace MelriRa.Domain.Core.Events
{
    public class DepoisAdicionarEntityEvent<T> : EntityEvent<T> where T : class
    {
        public DepoisAdicionarEntityEvent(T entity) : base(entity)
        {
        }
    }
}
