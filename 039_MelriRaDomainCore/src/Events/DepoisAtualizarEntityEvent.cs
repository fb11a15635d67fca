/*
 * Entity event subclass that only forwards its entity to the base constructor.
 */
namespace MelriRa.Domain.Core.Events
{
    public class DepoisAtualizarEntityEvent<T> : EntityEvent<T> where T : class
    {
        public DepoisAtualizarEntityEvent(T entity) : base(entity)
        {
        }
    }
}
