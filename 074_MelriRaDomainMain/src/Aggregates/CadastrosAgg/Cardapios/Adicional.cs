/*
 * Defines an option-group type that adds no members of its own: one constructor forwards the
 * product reference, iFood id and optional id to the base, and the other takes no arguments.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios
{
    public class Adicional : IfoodOptionGroup
    {
        public Adicional(MongoDB.Bson.ObjectId produtoEmpresaReferencia, string idIfood, MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId)) : base(produtoEmpresaReferencia, idIfood, id)
        {
        }

        public Adicional()
        {
        }
    }
}
