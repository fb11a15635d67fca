/*
 * Abstract base for price entries mapped to the ItensPreco collection, each carrying a value, a
 * user name and an indexed PrecoReferencia id.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos
{
    [CollectionName("ItensPreco")]
    public abstract class ItemPreco : EntityBase
    {
        [Index("PrecoReferencia")]
        public virtual ObjectId PrecoReferencia { get; protected set; }
        public virtual decimal Valor { get; protected set; }
        public virtual string NomeUsuario { get; protected set; }

        /// <summary>
        /// With no id argument, the default ObjectId is forwarded to EntityBase; protected setters
        /// mean only constructors and subclasses change these values.
        /// </summary>
        protected ItemPreco(ObjectId precoReferencia, decimal valor, string nomeUsuario, ObjectId id = new ObjectId()) : base(id)
        {
            PrecoReferencia = precoReferencia;
            Valor = valor;
            NomeUsuario = nomeUsuario;
        }

        /// <summary>
        /// Leaves all three properties at their defaults.
        /// </summary>
        public ItemPreco() { }
    }
}
