/*
 * Adds an active flag to versioned entities; it is set at construction or switched later by Ativar
 * and Desativar.
 */
using System;
using System.Runtime.CompilerServices;
using MongoDB.Bson;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Core
{
    public abstract class Entity : EntityVersao , IEntity
    {
        /// <summary>
        /// Does not assign Ativo, so it stays false until Ativar is called.
        /// </summary>
        public Entity()
        {
        }

        /// <summary>
        /// Versao and id default when omitted and go to the base unchanged.
        /// </summary>
        protected Entity(bool ativo, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(versao, id)
        {
            Ativo = ativo;
        }

        public virtual bool Ativo { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Ativar() => this.Ativo = true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Desativar() => this.Ativo = false;
    }
}
