/*
 * Base for the layouts: it holds the entity, and each subclass turns that entity into the Layout
 * string that gets hashed.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf
{
    public abstract class ChavePafLayout<T>
    {
        protected readonly T Entity;

        protected ChavePafLayout(T entity)
        {
            // Rejects a null entity so that Layout can read Entity without a null check.
            AssertionConcern.AssertArgumentNotNull(entity,
                string.Format(Messages.exception_NaoPodeSerNulo, nameof(Entity), GetType().Name));
            Entity = entity;
        }

        /// <summary>
        /// Leaves Entity unset, so reading Layout on such an instance touches a null entity.
        /// </summary>
        public ChavePafLayout()
        {
        }

        public abstract string Layout { get; }
    }
}
