/*
 * Records a person's name and document tied to one numbered table or account of a company. It is
 * stored in the collection named by its attribute, with an index on the company reference. Setters
 * are protected and there are no methods, so only the constructors set its values.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes {
    [CollectionName("ItemMesaContaEntregadores")]
    public class ItemMesaContaEntregador : EntityBase, IEntityEmpresa {
        #region Propriedades

        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual long NumeroMesaContaPedirMenu { get; protected set; }
        public virtual string Documento { get; protected set; }
        public virtual string Nome { get; protected set; }

        #endregion

        #region Contrutores

        public ItemMesaContaEntregador(ObjectId empresaReferencia, long numeroMesaContaPedirMenu, string documento, string nome, ObjectId id = new ObjectId()) {
            EmpresaReferencia = empresaReferencia;
            NumeroMesaContaPedirMenu = numeroMesaContaPedirMenu;
            Documento = documento;
            Nome = nome;
            Id = id;
        }

        /// <summary>
        /// Sets only the company reference, to ObjectId.Empty; number, document, name and Id keep
        /// their defaults.
        /// </summary>
        public ItemMesaContaEntregador() {
            EmpresaReferencia = ObjectId.Empty;
        }

        #endregion

        #region Métodos
        #endregion
    }
}
