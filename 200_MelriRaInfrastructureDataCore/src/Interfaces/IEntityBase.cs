namespace MelriRa.Infrastructure.Data.Core.Interfaces
{
    /// <summary>
    /// Marks every stored entity, whatever its key type.
    /// </summary>
    public interface IEntityBase
    {
    }
}
