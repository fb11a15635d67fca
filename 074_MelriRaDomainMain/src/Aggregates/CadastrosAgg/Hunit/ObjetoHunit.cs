/*
 * Abstract base for stored entities that need a reference id, a sync flag and a company reference,
 * on top of the version and id handled by EntityVersao. Subclasses must pass a non-empty reference
 * through the protected constructor. After that, the flag changes only through the two Setar
 * methods.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit
{
    [CollectionName("DadosZenrizoHunit")]
    public abstract class ObjetoHunit : EntityVersao
    {
        [Index("Referencia")]
        public virtual ObjectId Referencia { get; protected set; }
        [Index("Sincronizado")]
        public virtual Boolean Sincronizado { get; protected set; }
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        /// <summary>
        /// Leaves every property at its default, so Referencia is an empty ObjectId and
        /// Sincronizado is false.
        /// </summary>
        public ObjetoHunit()
        {

        }

        protected ObjetoHunit(Boolean sincronizado, ObjectId referencia, ObjectId empresaReferencia, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId)) 
            : base(versao, id)
        {
            // Runs before any property is assigned. GetType().Name puts the concrete subclass into
            // the message. EmpresaReferencia gets no such check.
            AssertionConcern.AssertArgumentFalse(referencia.IsDefaultOrEmpty(), String.Format(Messages.exception_NaoPodeSerNulo, "Referência", this.GetType().Name));
            this.Referencia = referencia;
            this.Sincronizado = sincronizado;
            this.EmpresaReferencia = empresaReferencia;
        }
        

        /// <summary>
        /// Returns this so a caller can chain further calls, unlike SetarSincronizado, which
        /// returns nothing.
        /// </summary>
        public virtual ObjetoHunit SetarNaoSincronizado()
        {
            this.Sincronizado = false;
            return this;
        }

        public virtual void SetarSincronizado()
        {
            this.Sincronizado = true;
        }


    }
}
