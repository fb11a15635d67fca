/*
 * Builds DePagar entities step by step: each Setar method stores one value in a private field and
 * returns the same factory so that calls chain, and Criar passes them all to the full DePagar
 * constructor. A value that is never set reaches the entity as its type default, such as
 * Sincronizado false, empty ObjectIds, null strings and DateTime.MinValue for the due date.
 * Setters may be called in any order and repeated, and the last value wins.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.DePagar
{
    public class DePagarFactory : FactoryEntityBase<DePagarFactory>
    {
        /// <summary>
        /// These fields mirror the DePagar constructor parameters, and there is no Erro field, so a
        /// rejection can only be recorded on the entity itself.
        /// </summary>
        private bool Sincronizado;
        private ObjectId EmpresaReferencia;
        private ObjectId ParcelaReferencia;
        private ObjectId BoletoReferencia;
        private string IdDePagar;
        private SituacaoBoletoDePagar Situacao;
        private DateTime DataVencimento;
        private string IdempotencyKey;

        #region Métodos

        /// <summary>
        /// Define se o boleto está sincronizado
        /// </summary>
        public virtual DePagarFactory SetarSincronizado(bool sincronizado)
        {
            Sincronizado = sincronizado;
            return this;
        }

        public virtual DePagarFactory SetarEmpresaReferencia(ObjectId empresaReferencia)
        {
            EmpresaReferencia = empresaReferencia;
            return this;
        }

        public virtual DePagarFactory SetarParcelaReferencia(ObjectId parcelaReferencia)
        {
            ParcelaReferencia = parcelaReferencia;
            return this;
        }

        public virtual DePagarFactory SetarBoletoReferencia(ObjectId boletoReferencia)
        {
            BoletoReferencia = boletoReferencia;
            return this;
        }

        public virtual DePagarFactory SetarIdDePagar(string idDePagar)
        {
            IdDePagar = idDePagar;
            return this;
        }

        public virtual DePagarFactory SetarSituacao(SituacaoBoletoDePagar situacao)
        {
            Situacao = situacao;
            return this;
        }

        public virtual DePagarFactory SetarDataVencimento(DateTime dataVencimento)
        {
            DataVencimento = dataVencimento;
            return this;
        }
        public virtual DePagarFactory SetarIdempotencyKey(string idempotencyKey)
        {
            IdempotencyKey = idempotencyKey;
            return this;
        }

        /// <summary>
        /// Ativo, Versao and Id are read from FactoryEntityBase rather than set here. Each call
        /// builds a new DePagar from the current field values, so a factory reused without changes
        /// yields instances with the same values, Id included.
        /// </summary>
        public virtual DePagar Criar()
        {
            return new DePagar(Sincronizado, EmpresaReferencia, ParcelaReferencia, BoletoReferencia, IdDePagar, Situacao, DataVencimento, IdempotencyKey, Ativo, Versao, Id);
        }

        #endregion
    }
}
