/*
 * Models an account-plan node, stored in the PlanosConta collection, inside an EntityTree
 * hierarchy. The constructor runs the base Atualizar for the shared tree fields, then sets its own
 * accounting fields. Atualizar(entity) copies those fields and, on a principal node, pushes Tipo
 * down to its Branches. ValorVisivelDre adds up values recursively and leaves out nodes hidden
 * from the DRE. The two event methods raise a persistence event.
 */
using MongoDB.Bson.Serialization.Attributes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Linq;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta
{
    [CollectionName("PlanosConta")]
    public class PlanoConta : EntityTree<PlanoConta>
    {
        #region Scaffold

        public virtual string CodigoContabil { get; protected set; }
        public virtual TipoPlanoConta Tipo { get; protected set; }

        /// <summary>
        /// When a stored document has no value for this field, the MongoDB driver reads it as true,
        /// so such records count as visible in the DRE total.
        /// </summary>
        [BsonDefaultValue(true)]
        public virtual bool VisivelDre { get; protected set; }

        public virtual string CodigoHistoricoContabil { get; protected set; }
        public virtual string DescricaoHistoricoContabil { get; protected set; }
        public virtual bool AlertarNaoPermitidoParcelaManual { get; protected set; }

        #endregion
        #region Construtores

        public PlanoConta(string descricao, string codigoContabil, TipoPlanoConta tipo, bool visivelDre,
            string codigoHistoricoContabil, string descricaoHistoricoContabil, bool alertarNaoPermitidoParcelaManual,
            string codigoUnico = "", string codigoUnicoAntecessor = "", bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = new ObjectId())
            : this()
        {
            // Base fields are set first, and the optional parameter defaults reach the base here:
            // empty codes, active, default version and a new ObjectId.
            Atualizar(descricao, codigoUnico, codigoUnicoAntecessor, ativo, versao, id);

            Tipo = tipo;
            CodigoContabil = codigoContabil;
            VisivelDre = visivelDre;
            CodigoHistoricoContabil = codigoHistoricoContabil;
            DescricaoHistoricoContabil = descricaoHistoricoContabil;
            AlertarNaoPermitidoParcelaManual = alertarNaoPermitidoParcelaManual;
        }

        public PlanoConta()
        {
        }

        #endregion

        public virtual void AtualizarTipo(TipoPlanoConta tipo)
        {
            Tipo = tipo;
        }

        /// <summary>
        /// Copies the accounting fields from entity onto the instance that the base update returns.
        /// </summary>
        public override PlanoConta Atualizar(PlanoConta entity)
        {
            var planoConta = base.Atualizar(entity);
            planoConta.CodigoContabil = entity.CodigoContabil;
            planoConta.VisivelDre = entity.VisivelDre;
            planoConta.CodigoHistoricoContabil = entity.CodigoHistoricoContabil;
            planoConta.DescricaoHistoricoContabil = entity.DescricaoHistoricoContabil;
            planoConta.AlertarNaoPermitidoParcelaManual = entity.AlertarNaoPermitidoParcelaManual;

            // Tipo is copied only on a principal node, and that node also hands it to each of its
            // branches. On any other node Tipo keeps its current value.
            if (IsPrincipal)
            {
                Tipo = entity.Tipo;

                foreach (var filho in Branches)
                    filho.Tipo = entity.Tipo;
            }

            return planoConta;
        }

        /// <summary>
        /// Adds Valor of the node's own items to ValorVisivelDre of each branch. An item or branch
        /// counts only when its VisivelDre is true or when it does not convert to PlanoConta. A
        /// null _itens adds zero. Example: items of 10 (visible) and 5 (hidden) plus a visible
        /// branch totalling 7 give 17.
        /// </summary>
        public override decimal ValorVisivelDre =>
            _itens.ToListEmptyWhenNull().Sum(x =>
                (HelperObject.To<PlanoConta>(x)?.VisivelDre ?? true ? x.Valor : decimal.Zero)) +
                Branches.Sum(x => (HelperObject.To<PlanoConta>(x)?.VisivelDre ?? true ? x.ValorVisivelDre : decimal.Zero));

        #region Eventos

        /// <summary>
        /// Adicionar and Atualizar both raise the same PersistiuPlanoContaEvent with this node.
        /// </summary>
        public virtual void Adicionar()
        {
            DomainEvent.Raise(new PersistiuPlanoContaEvent(this));
        }

        public virtual void Atualizar()
        {
            DomainEvent.Raise(new PersistiuPlanoContaEvent(this));
        }

        #endregion
    }
}
