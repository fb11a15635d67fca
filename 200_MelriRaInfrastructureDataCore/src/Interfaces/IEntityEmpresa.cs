/*
 * Marks entities that belong to a company, referenced by ObjectId.
 */
using MongoDB.Bson;

namespace MelriRa.Infrastructure.Data.Core.Interfaces
{
    public interface IEntityEmpresa
    {
        ObjectId EmpresaReferencia { get; }
    }
}
