/*
 * Stores a free-text restaurant note as an entity in the ObservacoesRestaurante collection, with
 * its description marked as a unique property. Criar and the one-argument constructor give each
 * new note a freshly generated ObjectId.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios {
    using System.Runtime.CompilerServices;
    using MelriRa.Domain.Core;
    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MongoDB.Bson;

    [CollectionName("ObservacoesRestaurante")]
    public class ObservacaoRestaurante : EntityBase {
        private string _descricao;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObservacaoRestaurante(string descricao) : base(ObjectId.GenerateNewId()) {
            Descricao = descricao;
        }

        [UniqueProperty("Descricao")]
        public virtual string Descricao {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _descricao;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set {
                _descricao = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ObservacaoRestaurante Criar(string descricao) {
            return new ObservacaoRestaurante(descricao);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObservacaoRestaurante() {
        }
    }
}
