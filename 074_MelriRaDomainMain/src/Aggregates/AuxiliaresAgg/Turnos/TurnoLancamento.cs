/*
 * Defines the abstract base for shift entries stored as MongoDB documents. Each entry holds an
 * origin kind, company and user ids, a timestamp, an amount, a note, a source reference and a
 * cancellation flag. The protected constructor checks the company and user ids before assigning
 * every field. Derived types pass in their origin, and Cancelar flags an entry without removing
 * it.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensLancamentosTurno;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos
{
    /// <summary>
    /// Both indexes are non-unique, so several entries may share a user and timestamp, or a company
    /// and source reference.
    /// </summary>
    [CompoundIndex("UsuarioReferencia_1_DataHora_1", new string[] { "UsuarioReferencia", "DataHora" }, Unique = false)]
    [CompoundIndex("EmpresaReferencia_1_OrigemReferencia_1", new string[] { "EmpresaReferencia", "OrigemReferencia" }, Unique = false)]
    [CollectionName("TurnosLancamentos")]
    public abstract class TurnoLancamento : Entity, IEntityEmpresa
    {

        #region Properties

        public virtual OrigemLancamentoTurno OrigemLancamento { get; protected set; }
        public virtual ObjectId UsuarioReferencia { get; protected set; }
        public virtual DateTime DataHora { get; protected set; }
        public virtual decimal Valor { get; protected set; }
        // Only Observacao has a public setter; the other properties change through constructors,
        // derived types or Cancelar.
        public virtual string Observacao { get; set; }
        public virtual ObjectId OrigemReferencia { get; protected set; }
        public virtual bool Cancelado { get; protected set; }
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        #endregion

        #region Constructors

        protected TurnoLancamento(
            OrigemLancamentoTurno origem,
            ObjectId empresaReferencia,
            ObjectId usuarioReferencia, 
            ObjectId origemReferencia,
            DateTime dataHora,
            decimal valor,
            string observacao,
            bool cancelado,
            bool ativo = true,
            TimeSpan versao = default(TimeSpan),
            ObjectId id = default(ObjectId)
            ) : base(ativo, versao, id)
        {
            // Company and user ids must be set, while origemReferencia is not checked and may stay
            // default. The message names the concrete subclass through GetType().
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia), string.Format(Messages.exception_Invalido, "EmpresaReferencia", GetType().Name));
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(usuarioReferencia), string.Format(Messages.exception_Invalido, "UsuarioReferencia", GetType().Name));

            EmpresaReferencia = empresaReferencia;
            UsuarioReferencia = usuarioReferencia;
            DataHora = dataHora;
            Valor = valor;
            Observacao = observacao;
            OrigemReferencia = origemReferencia;
            Cancelado = cancelado;
            OrigemLancamento = origem;
        }

        // Sets nothing and runs no checks, so every property keeps its default.
        public TurnoLancamento()
        {
        }

        #endregion

        #region Methods

        public virtual void Cancelar()
        {
            // Repeating this on a cancelled entry changes nothing, and Valor stays as it was.
            Cancelado = true;
        }

        #endregion
    }
}
