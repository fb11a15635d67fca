/*
 * Standard entity: ObjectId identifier, TimeSpan version stamp and an active flag.
 */
using MongoDB.Bson;

namespace MelriRa.Infrastructure.Data.Core.Interfaces
{
    public interface IEntity : IEntityVersao, IEntity<ObjectId>
    {
        bool Ativo { get; }
    }
}
