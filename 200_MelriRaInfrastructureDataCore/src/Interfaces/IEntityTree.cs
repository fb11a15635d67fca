/*
 * Tree entity keyed by a unique code that callers can set, exposing its list of codes, principal
 * and last-level flags, and DesativarTodos.
 */
using MongoDB.Bson;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Data.Core.Interfaces
{
    public interface IEntityTree : IEntity, IEntityVersao, IEntity<ObjectId>
    {
        string Descricao { get; }
        string CodigoUnico { get; }
        IEnumerable<string> CodigosUnico { get; }
        void SetarCodigoUnico(string codigoUnico);
        bool IsPrincipal { get; }
        bool IsUltimoNivel { get; }
        void DesativarTodos();
    }
}
