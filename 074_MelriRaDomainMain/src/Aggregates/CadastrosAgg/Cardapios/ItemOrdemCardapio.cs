/*
 * Holds one entry of a menu ordering: an integer position and the ObjectId of the menu it places.
 * Instances are assembled fluently: Criar returns a blank item, ComOrdem and ComCardapioReferencia
 * fill it and return the same object, and Build copies both values into a fresh instance through
 * the private two-argument constructor. The setters are protected, so outside code changes values
 * only through these chain methods.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios {
    using System.Runtime.CompilerServices;
    using MongoDB.Bson;

    public class ItemOrdemCardapio {
        private int _ordem;
        private ObjectId _cardapioReferencia;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ItemOrdemCardapio() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ItemOrdemCardapio(int ordem, ObjectId cardapioReferencia) {
            Ordem = ordem;
            CardapioReferencia = cardapioReferencia;
        }

        public virtual int Ordem {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _ordem;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set {
                _ordem = value;
            }
        }

        public virtual ObjectId CardapioReferencia {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _cardapioReferencia;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set {
                _cardapioReferencia = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ItemOrdemCardapio Criar() {
            return new ItemOrdemCardapio();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemOrdemCardapio ComOrdem(int ordem) {
            Ordem = ordem;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemOrdemCardapio ComCardapioReferencia(string cardapioReferencia) {
            ObjectId referencia;
            // The parse result is not checked, so a string that is not a valid ObjectId becomes
            // the default ObjectId instead of raising an error.
            ObjectId.TryParse(cardapioReferencia, out referencia);
            CardapioReferencia = referencia;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemOrdemCardapio Build() {
            // Build returns a separate object, so later ComOrdem or ComCardapioReferencia calls on
            // the chain object do not alter the item already built.
            return new ItemOrdemCardapio(Ordem, CardapioReferencia);
        }
    }
}
