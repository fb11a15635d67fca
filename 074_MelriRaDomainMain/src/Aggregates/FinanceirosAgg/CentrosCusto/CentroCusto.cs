using System;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.IdGenerators;
using MongoDB.Bson.Serialization.Attributes;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Events.FinanceirosEv;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto
{
    /// <summary>
    /// Defines a CentroCusto behavior
    /// </summary>
    [CollectionName("CentrosCusto")]
    public class CentroCusto : EntityTree<CentroCusto>
    {
        /// <summary>
        /// Construtor para persistência
        /// </summary>
        public CentroCusto()
        {

        }

        /// <summary>
        /// Construtor para criação da classe vinda da factory
        /// </summary>
        public CentroCusto(String descricao, Boolean alertarNaoPermitidoParcelaManual, String codigoContabil,
            String codigoUnico = "", String codigoUnicoAntecessor = "", Boolean ativo = true, TimeSpan versao = default(TimeSpan), 
            ObjectId id = default(ObjectId)) 
        { 
            // The shared tree data is set first, then the two cost-centre fields. The defaults
            // give an active, unversioned entry with an empty id and no parent code, which places
            // it at the tree root.
            this.SetarUnidadeNegocio(descricao, codigoUnico, codigoUnicoAntecessor, ativo, versao, id);
            this.AlertarNaoPermitidoParcelaManual = alertarNaoPermitidoParcelaManual;
            this.CodigoContabil = codigoContabil;
        }

        #region Properties
            /// <summary>
            /// Alerta para caso parcela será inserida manualmente
            /// </summary>
            public virtual Boolean AlertarNaoPermitidoParcelaManual { get; protected set; }

            /// <summary>
            /// Código contábil
            /// </summary>
            public virtual String CodigoContabil { get; protected set; }
        #endregion

        #region Methods
            /// <summary>
            /// Atualiza os dados da instância atual com referência à instância passada como parâmetro
            /// </summary>
            public override CentroCusto Atualizar(CentroCusto entity)
            {
                // The base call applies the common tree fields and returns the instance that
                // receives the update; the two fields below are then copied onto that same
                // instance.
                var unidadeNegocioAtualizar = base.Atualizar(entity);

                // Both values are copied unconditionally, so a null accounting code in the
                // incoming entity clears the stored one.
                unidadeNegocioAtualizar.AlertarNaoPermitidoParcelaManual = entity.AlertarNaoPermitidoParcelaManual;
                unidadeNegocioAtualizar.CodigoContabil = entity.CodigoContabil;

                // Raising the persistence event is not done here; callers use the parameterless
                // Atualizar for that, and it raises the same event as Adicionar, so other contexts
                // cannot tell an insert from an update.
                return unidadeNegocioAtualizar;
            }

            /// <summary>
            /// Notifica a persistência de um novo registro
            /// </summary>
            public virtual void Adicionar()
            {
                //Envia evento para ser realizado as ações necessárias em outros contextos
                DomainEvent.Raise<PersistiuCentroCustoEvent>(new PersistiuCentroCustoEvent(this));
            }

            /// <summary>
            /// Notifica a persistência de um registro alterado
            /// </summary>
            public virtual void Atualizar()
            {
                //Envia evento para ser realizado as ações necessárias em outros contextos
                DomainEvent.Raise<PersistiuCentroCustoEvent>(new PersistiuCentroCustoEvent(this));
            }
        #endregion
    }
}
