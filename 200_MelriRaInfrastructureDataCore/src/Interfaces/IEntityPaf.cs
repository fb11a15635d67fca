/*
 * Contract for checking an object's PAF key; contravariant in the checked type.
 */
namespace MelriRa.Infrastructure.Data.Core.Interfaces
{
    public interface IEntityPaf<in TEntity> where TEntity : class
    {
        void ValidarChavePaf(TEntity obj);
    }
}
