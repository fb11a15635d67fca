/*
 * Defines the shared base for objects that pair a referenced record's ObjectId with a synchronized
 * flag, both stored with the version and id passed to the base type. The full constructor rejects
 * an empty reference before it sets either property. Both setters are protected, so after
 * construction only SetarSincronizado and SetarNaoSincronizado change the flag.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg
{
    [CollectionName("DadosDigiWeb")]
    public abstract class ObjetoDigiWeb : EntityVersao
    {
        #region Propriedades Mapeadas

        private bool _sincronizado;
        [Index("Sincronizado")]
        public virtual bool Sincronizado
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _sincronizado; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _sincronizado = value; }
        }

        /// <summary>
        /// Set only by the constructor, which refuses a default or empty ObjectId. An instance made
        /// with the parameterless constructor keeps the default value.
        /// </summary>
        private ObjectId _referencia;
        [Index("Referencia")]
        public virtual ObjectId Referencia
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _referencia; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _referencia = value; }
        }

        #endregion

        #region Construtor
        
        /// <summary>
        /// The base constructor receives versao and id first. If they are omitted, a default
        /// TimeSpan and a default ObjectId are passed on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ObjetoDigiWeb(bool sincronizado, ObjectId referencia, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(versao, id)
        {
            // GetType().Name gives the concrete subclass, so the message names, for example,
            // PessoaSincronizacao rather than ObjetoDigiWeb.
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(referencia),
                string.Format(Messages.exception_NaoPodeSerNulo, "Referência", GetType().Name));

            Sincronizado = sincronizado;

            Referencia = referencia;
        }

        /// <summary>
        /// Skips the reference check, leaving Sincronizado false and Referencia at its default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObjetoDigiWeb()
        {
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Returns this so a call can be chained, unlike SetarSincronizado, which returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoDigiWeb SetarNaoSincronizado()
        {
            Sincronizado = false;
            return this;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarSincronizado()
        {
            Sincronizado = true;
        }
        
        #endregion
    }
}
