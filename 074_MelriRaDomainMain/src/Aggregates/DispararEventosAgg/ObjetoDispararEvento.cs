/*
 * Base for persisted event records kept in the DispararEventos collection, each holding whether it
 * has been fired and which company it belongs to. Both fields are indexed so pending events can be
 * queried per company. Subclasses build through the protected constructor, and SetarDisparado
 * marks a record fired.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.DispararEventosAgg
{
    [CollectionName("DispararEventos")]
    public abstract class ObjetoDispararEvento : EntityVersao, IEntityEmpresa
    {
        [Index("Disparado")]
        public virtual bool Disparado { get; protected set; }
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObjetoDispararEvento()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ObjetoDispararEvento(bool disparado, ObjectId empresaReferencia, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(versao, id)
        {
            Disparado = disparado;
            EmpresaReferencia = empresaReferencia;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarDisparado()
        {
            // The change only goes one way: nothing in this class resets the flag to false.
            Disparado = true;
        }
    }
}
