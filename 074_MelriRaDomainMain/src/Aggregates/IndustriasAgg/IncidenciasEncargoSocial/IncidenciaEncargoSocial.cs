/*
 * Defines a kind of payroll charge, named only by a description and stored in the
 * IncidenciasEncargoSocial collection. The active flag, version and id go to the Entity base.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.IncidenciasEncargoSocial
{
    [CollectionName("IncidenciasEncargoSocial")]
    public class IncidenciaEncargoSocial : Entity
    {
        public IncidenciaEncargoSocial(string descricao, bool ativo = true, TimeSpan versao = default(TimeSpan), MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId)) : base(ativo, versao, id)
        {
            // A description must have at least one character before it is stored.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", this.GetType().Name));
            Descricao = descricao;
        }

        #region [ Propriedades ]

        public virtual string Descricao { get; protected set; }

        #endregion [ Propriedades ]

        /// <summary>
        /// This constructor assigns nothing, so Descricao is left unset and the length check never
        /// runs.
        /// </summary>
        public IncidenciaEncargoSocial()
        {
        }
    }
}
