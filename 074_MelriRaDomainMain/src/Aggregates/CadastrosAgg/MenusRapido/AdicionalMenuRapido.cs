/*
 * Subclass of IfoodOptionGroupMenuRapido with no members of its own; its constructors add nothing
 * beyond what the base constructors do.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido
{
    public class AdicionalMenuRapido : IfoodOptionGroupMenuRapido
    {
        public AdicionalMenuRapido(ObjectId produtoEmpresaReferencia, string idIfood, ObjectId id = default(ObjectId)) : base(produtoEmpresaReferencia, idIfood, id)
        {
        }

        public AdicionalMenuRapido()
        {
        }
    }
}
