/*
 * Holds the iFood quick-menu settings: the flags Delivery, ConsumoInterno and Retirada, plus a
 * price-table reference. Criar gives an empty instance, which the Com methods then configure. Once
 * loaded, PreencherTabelasPreco resolves the reference against supplied tables so that
 * ObterTabelaPreco can return the match.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido
{
    public class IfoodMenuRapido
    {
        #region PARAMETERIZED CONSTRUCTOR

        private IfoodMenuRapido() { }

        private IfoodMenuRapido(Boolean delivery, Boolean consumointerno, Boolean retirada, ObjectId tabelaPrecoReferencia)
        {
            this.Delivery = delivery;
            this.ConsumoInterno = consumointerno;
            this.Retirada = retirada;
            this.TabelaPrecoReferencia = tabelaPrecoReferencia;
        }

        /// <summary>
        /// If a stored document lacks this element, the MongoDB serializer sets Delivery to true
        /// instead of false.
        /// </summary>
        [BsonDefaultValue(true)]
        public virtual Boolean Delivery { get; protected set; }

        public virtual Boolean ConsumoInterno { get; protected set; }

        public virtual Boolean Retirada { get; protected set; }

        public virtual ObjectId TabelaPrecoReferencia { get; protected set; }

        #endregion

        /// <summary>
        /// Copies only the four stored values into a new instance, so a copy starts with no
        /// resolved tabelaPreco.
        /// </summary>
        protected virtual IfoodMenuRapido Build()
        {
            return new IfoodMenuRapido(this.Delivery,
                                       this.ConsumoInterno,
                                       this.Retirada,
                                       this.TabelaPrecoReferencia);
        }

        #region FACTORY METHOD
        public static IfoodMenuRapido Criar()
        {
            return new IfoodMenuRapido();
        }

        /// <summary>
        /// Each Com method changes this instance and then returns a separate copy, so both objects
        /// hold the new value; in Criar().ComDelivery(false).ComRetirada(true), the second call
        /// works on the copy.
        /// </summary>
        public virtual IfoodMenuRapido ComDelivery(Boolean delivery)
        {
            this.Delivery = delivery;

            return (IfoodMenuRapido)Build();
        }

        public virtual IfoodMenuRapido ComConsumoInterno(Boolean consumointerno)
        {
            this.ConsumoInterno = consumointerno;

            return (IfoodMenuRapido)Build();
        }

        public virtual IfoodMenuRapido ComRetirada(Boolean retirada)
        {
            this.Retirada = retirada;

            return (IfoodMenuRapido)Build();
        }

        public virtual IfoodMenuRapido ComTabelaPrecoReferencia(ObjectId tabelaPrecoReferencia)
        {
            this.TabelaPrecoReferencia = tabelaPrecoReferencia;

            return (IfoodMenuRapido)Build();
        }

        #endregion

        #region MÉTODOS DE DESIGN/NEGOCIO

        private TabelaPreco tabelaPreco;
        /// <summary>
        /// Takes the first table whose Id equals TabelaPrecoReferencia; when none matches, the
        /// field becomes null, replacing any earlier match.
        /// </summary>
        public virtual void PreencherTabelasPreco(IEnumerable<TabelaPreco> tabelasPreco)
        {
            this.tabelaPreco = tabelasPreco.ToListEmptyWhenNull().FirstOrDefault(n => n.Id.Equals(this.TabelaPrecoReferencia));
        }

        public virtual TabelaPreco ObterTabelaPreco()
        {
            return tabelaPreco;
        }

        #endregion
    }
}
