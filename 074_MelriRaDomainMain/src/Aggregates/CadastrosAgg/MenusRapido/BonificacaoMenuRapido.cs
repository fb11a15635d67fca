/*
 * Adds no members to IfoodOptionGroupMenuRapido; both constructors simply pass through to the
 * matching base constructors with the same arguments.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido
{
    public class BonificacaoMenuRapido : IfoodOptionGroupMenuRapido
    {
        public BonificacaoMenuRapido(ObjectId produtoEmpresaReferencia, string idIfood, ObjectId id = default(ObjectId)) : base(produtoEmpresaReferencia, idIfood, id)
        {
        }

        public BonificacaoMenuRapido()
        {
        }
    }
}
