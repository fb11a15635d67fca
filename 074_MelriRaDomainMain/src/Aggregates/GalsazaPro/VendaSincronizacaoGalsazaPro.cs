/*
 * Holds one sale record, with its reference, company, number, date, type, cancelled flag and
 * total, plus its synchronization state. The constructor checks only Referencia and copies the
 * other arguments as given. After construction, only the four Setar methods change state:
 * SetarSincronizado and SetarNaoSincronizado clear any error, and the two error setters leave
 * Sincronizado untouched.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.GalsazaPro
{
    [CollectionName("DadosZenrizoGalsaza")]
    public class VendaSincronizacaoGalsazaPro : EntityVersao, IEntityEmpresa
    {
        /// <summary>
        /// Runs no validation, so every property keeps its default, including a Referencia the
        /// other constructor would reject.
        /// </summary>
        public VendaSincronizacaoGalsazaPro()
        {
        }

        public VendaSincronizacaoGalsazaPro(
            ObjectId referencia,
            ObjectId empresaReferencia,
            long numero,
            DateTime data,
            bool cancelada,
            decimal total,
            TipoMovimentacao tipo,
            bool sincronizado = false,
            TimeSpan versao = default(TimeSpan),
            ObjectId id = default(ObjectId))
            : base(versao, id)
        {
            // Throws before any property is assigned; EmpresaReferencia has no such check, so a
            // default value is accepted.
            AssertionConcern.AssertArgumentFalse(referencia.IsDefaultOrEmpty(), string.Format(Messages.exception_NaoPodeSerNulo, nameof(Referencia), GetType().Name));
            Referencia = referencia;
            EmpresaReferencia = empresaReferencia;
            Numero = numero;
            Data = data;
            Cancelada = cancelada;
            Total = total;
            Tipo = tipo;
            Sincronizado = sincronizado;
        }

        [Index("Referencia")]
        public virtual ObjectId Referencia { get; protected set; }

        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual long Numero { get; protected set; }
        public virtual DateTime Data { get; protected set; }
        public virtual TipoMovimentacao Tipo { get; protected set; }
        public virtual bool Cancelada { get; protected set; }
        public virtual decimal Total { get; protected set; }

        [Index("Sincronizado")]
        public virtual bool Sincronizado { get; protected set; }

        /// <summary>
        /// Null until an error setter runs; cleared again by SetarSincronizado and
        /// SetarNaoSincronizado.
        /// </summary>
        public virtual string MensagemErro { get; protected set; }
        /// <summary>
        /// True only after SetarMensagemErro; SetarMensagemErroTransitoria stores its message with
        /// false.
        /// </summary>
        public virtual bool ErroDefinitivo { get; protected set; }

        /// <summary>
        /// Returns void, unlike the other setters, so it cannot sit inside a call chain.
        /// </summary>
        public virtual void SetarSincronizado()
        {
            Sincronizado = true;
            MensagemErro = null;
            ErroDefinitivo = false;
        }

        /// <summary>
        /// Sincronizado is unchanged, so a record can be unsynchronized and carry a definitive
        /// error at the same time.
        /// </summary>
        public virtual VendaSincronizacaoGalsazaPro SetarMensagemErro(string mensagemErro)
        {
            MensagemErro = mensagemErro;
            ErroDefinitivo = true;
            return this;
        }

        public virtual VendaSincronizacaoGalsazaPro SetarMensagemErroTransitoria(string mensagemErro)
        {
            MensagemErro = mensagemErro;
            ErroDefinitivo = false;
            return this;
        }

        /// <summary>
        /// Resets the record to the state a new record has when sincronizado keeps its default.
        /// </summary>
        public virtual VendaSincronizacaoGalsazaPro SetarNaoSincronizado()
        {
            Sincronizado = false;
            MensagemErro = null;
            ErroDefinitivo = false;
            return this;
        }
    }
}
