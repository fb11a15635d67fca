/*
 * Models a payable boleto that links an ObjectId company, installment and boleto to an identifier,
 * situation, due date and idempotency key, and tracks whether it has been synchronized with the
 * platform. The setters are protected, so after construction only SetarSincronizado and
 * SetarRejeitado change state, and both mark the record as synchronized. DePagarFactory builds
 * instances through the full constructor.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.DePagar
{
    [CollectionName("DePagar")]
    public class DePagar : Core.Entity
    {
        /// <summary>
        /// When omitted, ativo defaults to true and versao and id to their default values; these
        /// three go to the base Entity.
        /// </summary>
        public DePagar(bool sincronizado, ObjectId empresaReferencia, ObjectId parcelaReferencia, ObjectId boletoReferencia, string idDePagar, SituacaoBoletoDePagar situacao, DateTime dataVencimento, string idempotencyKey, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            Sincronizado = sincronizado;
            EmpresaReferencia = empresaReferencia;
            ParcelaReferencia = parcelaReferencia;
            BoletoReferencia = boletoReferencia;
            IdDePagar = idDePagar;
            Situacao = situacao;
            DataVencimento = dataVencimento;
            IdempotencyKey = idempotencyKey;
        }

        /// <summary>
        /// Leaves every property at its default: Sincronizado false, empty ObjectIds, and null
        /// strings, Erro included.
        /// </summary>
        public DePagar()
        {
        }

        #region Propriedades

        /// <summary>
        /// Indica se o boleto já foi sincronizado com a plataforma
        /// </summary>
        [Index("Sincronizado")]
        public virtual bool Sincronizado { get; protected set; }

        /// <summary>
        /// Referencia da Empresa
        /// </summary>
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual ObjectId ParcelaReferencia { get; protected set; }
        public virtual ObjectId BoletoReferencia { get; protected set; }
        public virtual string IdDePagar { get; protected set; }
        public virtual SituacaoBoletoDePagar Situacao { get; protected set; }
        public virtual DateTime DataVencimento { get; protected set; }
        public virtual string IdempotencyKey { get; protected set; }
        /// <summary>
        /// Neither constructor sets Erro, so it stays null until SetarRejeitado supplies the error
        /// text.
        /// </summary>
        public virtual string Erro { get; protected set; }

        #endregion

        #region Métodos

        /// <summary>
        /// Seta o boleto como sincronizado
        /// </summary>
        public virtual void SetarSincronizado()
        {
            Sincronizado = true;
        }

        /// <summary>
        /// A rejected record also counts as synchronized, so only a non-null Erro tells it apart
        /// from one marked by SetarSincronizado.
        /// </summary>
        public virtual void SetarRejeitado(string erro)
        {
            Sincronizado = true;
            Erro = erro;
        }

        #endregion
    }
}
