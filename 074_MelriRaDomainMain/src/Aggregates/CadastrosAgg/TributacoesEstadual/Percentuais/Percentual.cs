/*
 * Defines the common base of state tax percentage entries, each tying a tax situation and a
 * merchandise origin to a fiscal operation held by its ObjectId. The protected constructor
 * enforces the required fields, while the public parameterless one leaves every property at its
 * default. PreencherOperacaoFiscal resolves the stored reference into the OperacaoFiscal object
 * afterwards, and ShouldSerializeOperacaoFiscal keeps that resolved object out of serialization,
 * so only the reference is persisted. SetarItem passes the ICMS amount of the entry to a document
 * item.
 */
using System;
using MelriRa.Domain.Core;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public abstract class Percentual : IPercentual
    {
        public virtual ISituacaoTributaria SituacaoTributaria { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        public virtual OrigemMercadoria OrigemMercadoria { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        public virtual ObjectId OperacaoFiscalReferencia { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        public virtual string Observacao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        public virtual bool EnviarCodigoBeneficioFiscal { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        public virtual string CodigoBeneficioFiscalUf { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Yields only the runtime type name of SituacaoTributaria, which the validating
            // constructor guarantees is non-null.
            return string.Format("{0}", this.SituacaoTributaria.GetType().Name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            // The ?. operators below treat a null result here as zero for both amounts.
            var percentualTributado = HelperObject.To<IPercentualTributado>(this);

            // Adds the base rate and the internal poverty-fund rate as one ICMS entry, e.g. Valor
            // 18 and ValorFundoCombatePobrezaInterno 2 give 20.
            item.AdicionarImpostoReformaTributaria(Infrastructure.Crosscutting.Enum.TipoImpostoReformaTributaria.Icms, (percentualTributado?.Valor ?? 0) + (percentualTributado?.ValorFundoCombatePobrezaInterno ?? 0));
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Percentual(ISituacaoTributaria situacaoTributaria, ObjectId operacaoFiscalReferencia, OrigemMercadoria origemMercadoria, string observacao, bool enviarCodigoBeneficioFiscal, string codigoBeneficioFiscalUf)
        {
            // These guards run before any assignment, so a rejected argument leaves no partly
            // built entry.
            AssertionConcern.AssertArgumentNotNull(situacaoTributaria, string.Format(Messages.exception_NaoPodeSerNulo, "SituacaoTributaria", this.GetType().Name));
            AssertionConcern.AssertArgumentNotNull(origemMercadoria, string.Format(Messages.exception_NaoPodeSerNulo, "OrigemMercadoria", this.GetType().Name));
            // A default or empty ObjectId counts as a missing fiscal operation, even though an
            // ObjectId can never be null.
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(operacaoFiscalReferencia), string.Format(Messages.exception_Invalido,"OperacaoFiscal", this.GetType().Name));

            this.SituacaoTributaria = situacaoTributaria;
            this.OrigemMercadoria = origemMercadoria;
            this.OperacaoFiscalReferencia = operacaoFiscalReferencia;
            this.Observacao = observacao;
            this.EnviarCodigoBeneficioFiscal = enviarCodigoBeneficioFiscal;
            this.CodigoBeneficioFiscalUf = codigoBeneficioFiscalUf;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Percentual()
        {
        }

        /// <summary>
        /// Stays null until PreencherOperacaoFiscal is called.
        /// </summary>
        public virtual OperacaoFiscal OperacaoFiscal { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool ShouldSerializeOperacaoFiscal()
        {
            // Returning false under the ShouldSerialize naming convention tells serializers that
            // honour it to skip OperacaoFiscal.
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PreencherOperacaoFiscal(IEnumerable<OperacaoFiscal> operacoesFiscais)
        {
            // If no operation matches, the property becomes null. With duplicate ids, the first
            // match wins. A null sequence makes FirstOrDefault throw.
            this.OperacaoFiscal = operacoesFiscais.FirstOrDefault(a => a.Id.Equals(this.OperacaoFiscalReferencia));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PreencherEnviarCodigoBeneficioFiscal(bool enviar)
        {
            // Replaces the constructor value without any check.
            this.EnviarCodigoBeneficioFiscal = enviar;
        }
    }
}
