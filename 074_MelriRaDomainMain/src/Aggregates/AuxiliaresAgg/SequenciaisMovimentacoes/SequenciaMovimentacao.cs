/*
 * Abstract base for per-company numbering counters: subclasses fix Tipo, while this class checks
 * and stores the counter and the company reference. The checking constructor rejects a default or
 * empty reference and a negative counter, then assigns both through the protected setters;
 * SetarContador is the public way to move the counter afterwards.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    [CollectionName("SequenciasMovimentacoes")]
    public abstract class SequenciaMovimentacao : Entity, IEntityEmpresa
    {
        private long _contador;
        private ObjectId _empresaReferencia;

        public abstract TipoSequenciaMovimentacao Tipo { get; }

        protected SequenciaMovimentacao(long contador, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            // A default or empty reference is handed to AssertionConcern as a failed condition,
            // with a message naming "Emitente" and the concrete subclass.
            if (HelperObjectId.IsDefaultOrEmpty(empresaReferencia))
                AssertionConcern.AssertArgumentFalse(true, string.Format(Messages.exception_Invalido, "Emitente", GetType().Name));

            // Zero is accepted; -1 fails with the "Contador" message.
            AssertionConcern.AssertArgumentTrue(contador >= 0, string.Format(Messages.exception_Invalido, "Contador", GetType().Name));

            Contador = contador;
            EmpresaReferencia = empresaReferencia;
        }

        public virtual long Contador
        {
            get => _contador;
            protected set => _contador = value;
        }

        public virtual ObjectId EmpresaReferencia
        {
            get => _empresaReferencia;
            protected set => _empresaReferencia = value;
        }

        /// <summary>
        /// With Contador 42 this gives "Número atual: 42"; series types such as SequenciaMDFe
        /// override it.
        /// </summary>
        public virtual string Descricao => "Número atual: " + Contador;

        /// <summary>
        /// Public route for changing the counter, since the Contador setter is protected.
        /// </summary>
        public virtual void SetarContador(long contador)
        {
            Contador = contador;
        }

        /// <summary>
        /// Builds an instance with Contador 0 and a default EmpresaReferencia, bypassing the
        /// constructor checks above.
        /// </summary>
        public SequenciaMovimentacao()
        {
        }
    }
}
