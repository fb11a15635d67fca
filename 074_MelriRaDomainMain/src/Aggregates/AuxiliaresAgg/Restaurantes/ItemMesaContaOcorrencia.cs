/*
 * Records one event on a table bill item as a stored entity: the company and item it belongs to,
 * the kind of event, the origin and destination table numbers, when it happened and the user's
 * name. Values are set through the full constructor, and afterwards only protected setters remain.
 * The class attribute names the storage collection. Two property attributes mark the company and
 * item references as index keys.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes
{
    [CollectionNameAttribute("ItemMesaContaOcorrencias")]
    public class ItemMesaContaOcorrencia : EntityBase, IEntityEmpresa
    {
        #region "Construtores"

        /// <summary>
        /// Leaves every property at its default, and outside code cannot fill them in later because
        /// the setters are protected.
        /// </summary>
        public ItemMesaContaOcorrencia()
        {
        }

        public ItemMesaContaOcorrencia(MongoDB.Bson.ObjectId empresaReferencia,
                                       MongoDB.Bson.ObjectId itemMesaContaReferencia,
                                       TipoOcorrencia tipoOcorrencia, 
                                       long mesaOrigem, 
                                       long mesaDestino, 
                                       DateTime dataHora, 
                                       string nomeUsuario,
                                       MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId)) : this()
        {
            this.EmpresaReferencia = empresaReferencia;
            this.ItemMesaContaReferencia = itemMesaContaReferencia;
            this.TipoOcorrencia = tipoOcorrencia;
            this.MesaOrigem = mesaOrigem;
            this.MesaDestino = mesaDestino;
            this.DataHora = dataHora;
            this.NomeUsuario = nomeUsuario;

            // Only a non-default ObjectId replaces Id; omitting the argument or passing the
            // default leaves Id as it stood after this().
            if (id != default(MongoDB.Bson.ObjectId))
                this.Id = id;
        }

        #endregion

        #region "Propriedades"
        [IndexAttribute("EmpresaReferencia")]
        public virtual MongoDB.Bson.ObjectId EmpresaReferencia { get; protected set; }

        [IndexAttribute("ItemMesaContaReferencia")]
        public virtual MongoDB.Bson.ObjectId ItemMesaContaReferencia { get; protected set; }

        public virtual TipoOcorrencia TipoOcorrencia { get; protected set; }
              
        /// <summary>
        /// The constructor stores the origin and destination table numbers without checks, so
        /// equal, zero or negative values are kept as given.
        /// </summary>
        public virtual long MesaOrigem { get; protected set; }

        public virtual long MesaDestino { get; protected set; }

        public virtual DateTime DataHora { get; protected set; }

        public virtual string NomeUsuario { get; protected set; }

        #endregion
    }
}
