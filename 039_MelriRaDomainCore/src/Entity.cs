using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Core
{
    public abstract class Entity : EntityVersao , IEntity
    {
        public Entity()
        {
        }

        /// <summary>
        /// The setter is protected, so only derived types change the state, normally through Ativar
        /// and Desativar.
        /// </summary>
        public virtual bool Ativo { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Ativar() => this.Ativo = true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Desativar() => this.Ativo = false;
    }
}
