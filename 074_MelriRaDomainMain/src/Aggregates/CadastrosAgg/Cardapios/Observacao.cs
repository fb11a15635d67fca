/*
 * Defines an IfoodOptionGroup subtype for observations that adds no members; its constructor hands
 * the product reference, iFood id and optional id straight to the base.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios {
    using System.Runtime.CompilerServices;
    using MongoDB.Bson;

    public class Observacao : IfoodOptionGroup {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Observacao(ObjectId produtoEmpresaReferencia, string idIfood, ObjectId id = default(ObjectId)) : base(produtoEmpresaReferencia, idIfood, id) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Observacao() {
        }
    }
}
