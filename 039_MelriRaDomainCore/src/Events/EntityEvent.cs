/*
 * Abstract base for events that carry one entity. Only subclasses can assign Entity, through the
 * protected constructor or setter.
 */
namespace MelriRa.Domain.Core.Events
{
    public abstract partial class EntityEvent<T> : IDomainEvent where T : class
    {
        private T _entity;

        /// <summary>
        /// This constructor leaves Entity null.
        /// </summary>
        public EntityEvent()
        {
        }

        protected EntityEvent(T entity)
        {
            Entity = entity;
        }

        public virtual T Entity
        {
            get
            {
                return this._entity;
            }

            protected set
            {
                this._entity = value;
            }
        }
    }
}
