/*
 * Entity carrying a TimeSpan version that can be refreshed and compared with another entity.
 */
using System;
using MongoDB.Bson;

namespace MelriRa.Infrastructure.Data.Core.Interfaces
{
    public interface IEntityVersao : IEntity<ObjectId>
    {
        TimeSpan Versao { get; }

        void AtualizarVersao(TimeSpan versao = default);

        void TestarVersao(IEntityVersao entity);
    }
}
