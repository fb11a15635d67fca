/*
 * Holds a menu's iFood settings: three service-mode flags, the Id of a reference price table, and
 * a resolved TabelaPreco cached in memory. Instances start from Criar and are changed through the
 * Com methods. Each Com method writes its property on the current object, then returns a fresh
 * copy made by Build. PreencherTabelasPreco must run before ObterTabelaPreco returns anything but
 * null, and a copy made by a Com method starts with no cached table.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios
{
    public class Ifood
    {
        /// <summary>
        /// Not a constructor argument, so Build never copies it; only PreencherTabelasPreco sets
        /// it.
        /// </summary>
        private TabelaPreco _tabelaPrecoReferenciaObject;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Ifood()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Ifood(bool delivery, bool consumointerno, bool retirada, ObjectId tabelaPrecoReferencia)
        {
            Delivery = delivery;
            ConsumoInterno = consumointerno;
            Retirada = retirada;
            TabelaPrecoReferencia = tabelaPrecoReferencia;
        }

        /// <summary>
        /// When a stored document lacks this element, the MongoDB serializer fills in true; Criar
        /// still leaves Delivery false.
        /// </summary>
        [BsonDefaultValue(true)]
        public virtual bool Delivery {[MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual bool ConsumoInterno { [MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual bool Retirada { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual ObjectId TabelaPrecoReferencia {[MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Ifood Build()
        {
            // Copies only the four stored properties.
            return new Ifood(this.Delivery, this.ConsumoInterno, this.Retirada, this.TabelaPrecoReferencia);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Ifood Criar()
        {
            // All three flags start false and TabelaPrecoReferencia starts as ObjectId.Empty.
            return new Ifood();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Ifood ComDelivery(bool delivery)
        {
            // The receiver is changed too, so the caller's old reference and the returned copy
            // both show the new value; the same holds for every Com method here.
            this.Delivery = delivery;
            return this.Build();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Ifood ComConsumoInterno(bool consumointerno)
        {
            this.ConsumoInterno = consumointerno;
            return this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Ifood ComRetirada(bool retirada)
        {
            this.Retirada = retirada;
            return this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Ifood ComTabelaPrecoReferencia(ObjectId tabelaPrecoReferencia)
        {
            this.TabelaPrecoReferencia = tabelaPrecoReferencia;
            return this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PreencherTabelasPreco(IEnumerable<TabelaPreco> tabelasPreco)
        {
            // Takes the first table whose Id equals TabelaPrecoReferencia, so with duplicate Ids
            // the earlier table wins. With no match the cache becomes null, which clears any
            // earlier result. Example: a reference left at ObjectId.Empty matches only a table
            // whose Id is also Empty.
            _tabelaPrecoReferenciaObject = tabelasPreco.ToListEmptyWhenNull().FirstOrDefault(a => a.Id.Equals(this.TabelaPrecoReferencia));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TabelaPreco ObterTabelaPreco()
        {
            return _tabelaPrecoReferenciaObject;
        }
    }
}
