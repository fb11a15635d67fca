/*
 * Holds a reference id and a value to book, set by chained calls that change one instance and
 * return it. Build copies both current values into a new instance.
 */
using MelriRa.Infrastructure.Crosscutting.Inventario.Services;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario
{
    public class EstoqueValorEscriturarInventario
    {
        public virtual ObjectId Referencia { get; protected set; }
        public virtual decimal ValorEscriturar { get; protected set; }


        public EstoqueValorEscriturarInventario()
        {

        }

        private EstoqueValorEscriturarInventario(ObjectId referencia, decimal valorEscriturar) 
        {
            this.Referencia = referencia;
            this.ValorEscriturar = valorEscriturar;
        }


        /// <summary>
        /// An instance method, so it needs an existing object. It ignores that object's values and
        /// returns a new one with default fields.
        /// </summary>
        public virtual EstoqueValorEscriturarInventario Criar()
        {
            return new EstoqueValorEscriturarInventario();
        }

        public virtual EstoqueValorEscriturarInventario ComReferencia(ObjectId referencia)
        {
            this.Referencia = referencia;
            return this;
        }

        public virtual EstoqueValorEscriturarInventario ComValorEscriturar(decimal valorEscriturar)
        {
            this.ValorEscriturar = valorEscriturar;
            return this;
        }

        /// <summary>
        /// Both fields are value types, so the result keeps the values as of this call. Later Com
        /// calls on this builder leave it unchanged.
        /// </summary>
        public virtual EstoqueValorEscriturarInventario Build()
        {
            return new EstoqueValorEscriturarInventario(this.Referencia, this.ValorEscriturar);
        }

    }
}
