/*
 * Holds the values of one ICMS-with-tax-substitution group that were typed in rather than
 * computed: the constructor copies every amount, rate and code as given, and the properties only
 * expose them. The two derived properties are the MVA rate gated by the substitution base modality
 * and a base-calculation percentage that is fixed at 100. SetarItem links the group to a document
 * item, handing that item the substitution tax plus its poverty-fund share.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Model.Extensions;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComSubstituicaoTributariaDigitado : IGrupoIcms10
    {
        #region Atributos

        /// <summary>
        /// Null until SetarItem runs, and only SetarItem assigns it.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        #endregion

        #region Propriedades

        public virtual ISituacaoTributaria SituacaoTributaria { get; protected set; }

        public virtual OrigemMercadoria OrigemMercadoria { get; protected set; }

        public virtual ObjectId OperacaoFiscalReferencia { get; protected set; }

        public virtual string Observacao { get; protected set; }

        public virtual bool EnviarCodigoBeneficioFiscal { get; protected set; }

        public virtual decimal ValorBaseCalculo { get; protected set; }

        public virtual decimal Valor { get; protected set; }

        public virtual decimal ValorBaseCalculoSt { get; protected set; }

        public virtual decimal ValorSt { get; protected set; }

        public virtual decimal PercentualInterno { get; protected set; }

        public virtual decimal PercentualMva { get; protected set; }

        /// <summary>
        /// Returns the typed MVA only when the substitution base modality has code 4, and zero
        /// otherwise. For example, code 4 with a typed MVA of 40 gives 40, while code 5 gives 0.
        /// </summary>
        public virtual decimal PercentualMvaValido => ModalidadeBaseCalculoSt.Codigo == 4 ? PercentualMva : decimal.Zero;

        public virtual decimal PercentualBaseCalculoSt { get; protected set; }

        public virtual ModalidadeBaseCalculoST ModalidadeBaseCalculoSt { get; protected set; }

        public virtual decimal PercentualFundoCombatePobrezaStInterno { get; protected set; }

        public virtual decimal ValorFundoCombatePobrezaStInterno { get; protected set; }

        public virtual decimal ValorBaseCalculoFundoCombatePobrezaStInterno { get; protected set; }

        public virtual decimal PercentualIcms { get; protected set; }

        public virtual ModalidadeBaseCalculo ModalidadeBaseCalculo { get; protected set; }

        /// <summary>
        /// Always 100, whatever was typed; no field or constructor argument feeds it.
        /// </summary>
        public virtual decimal PercentualBaseCalculo => 100;

        public virtual decimal PercentualFundoCombatePobrezaInterno { get; protected set; }

        public virtual decimal ValorFundoCombatePobrezaInterno { get; protected set; }

        public virtual string CodigoBeneficioFiscalUf { get; protected set; }

        #endregion

        /// <summary>
        /// Each call passes the amount again to both item methods, and nothing here prevents a
        /// second call on the same item from passing it twice.
        /// </summary>
        public virtual void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            // The item must implement both IItemProduto and IItem. If it is not an IItemProduto,
            // the `as` yields null and the next line throws; if it is not an IItem, the cast below
            // throws an InvalidCastException.
            var item2 = item as IItemProduto;
            // The same sum goes to both the plain tax total and the tax-reform "other tax" slot.
            // For example, a ValorSt of 12.50 and an FCP ST value of 2.00 pass 14.50 to each.
            item2.AdicionarImposto(ValorSt + ValorFundoCombatePobrezaStInterno);
            ((IItem)item).AdicionarImpostoReformaTributaria(TipoImpostoReformaTributaria.OutroImposto, ValorSt + ValorFundoCombatePobrezaStInterno);

            // Assigned only after both tax calls, so if either call throws, Item keeps its
            // previous value.
            Item = item;
        }

        #region Construtores

        /// <summary>
        /// Leaves every decimal at zero and every reference property at its default.
        /// </summary>
        public PercentualTributadoComSubstituicaoTributariaDigitado()
        {
        }

        /// <summary>
        /// Accepts only the narrower ITributadoComSubstituicaoTributaria and stores it in the wider
        /// ISituacaoTributaria property. Nothing is validated or recomputed, so inconsistent typed
        /// values (such as a ValorSt that does not match its base and rate) are kept as they are.
        /// </summary>
        public PercentualTributadoComSubstituicaoTributariaDigitado(ITributadoComSubstituicaoTributaria situacaoTributaria, OrigemMercadoria origemMercadoria, ObjectId operacaoFiscalReferencia, string observacao, bool enviarCodigoBeneficioFiscal,
         decimal valorBaseCalculo, decimal valor, decimal valorBaseCalculoSt, decimal valorSt, decimal percentualInterno, decimal percentualMva, decimal percentualBaseCalculoSt, ModalidadeBaseCalculoST modalidadeBaseCalculoSt, decimal percentualIcms, ModalidadeBaseCalculo modalidadeBaseCalculo,
         decimal percentualFundoCombatePobrezaInterno, decimal percentualFundoCombatePobrezaStInterno,decimal valorFundoCombatePobrezaInterno, decimal valorFundoCombatePobrezaStInterno, decimal valorBaseCalculoFundoCombatePobrezaStInterno, string codigoBeneficioFiscalUf)
        {
            SituacaoTributaria = situacaoTributaria;
            OrigemMercadoria = origemMercadoria;
            OperacaoFiscalReferencia = operacaoFiscalReferencia;
            Observacao = observacao;
            EnviarCodigoBeneficioFiscal = enviarCodigoBeneficioFiscal;
            ValorBaseCalculo = valorBaseCalculo;
            Valor = valor;
            ValorBaseCalculoSt = valorBaseCalculoSt;
            ValorSt = valorSt;
            PercentualInterno = percentualInterno;
            PercentualMva = percentualMva;
            PercentualBaseCalculoSt = percentualBaseCalculoSt;
            ModalidadeBaseCalculoSt = modalidadeBaseCalculoSt;
            PercentualIcms = percentualIcms;
            ModalidadeBaseCalculo = modalidadeBaseCalculo;
            PercentualFundoCombatePobrezaInterno = percentualFundoCombatePobrezaInterno;
            PercentualFundoCombatePobrezaStInterno = percentualFundoCombatePobrezaStInterno;
            ValorFundoCombatePobrezaInterno = valorFundoCombatePobrezaInterno;
            ValorFundoCombatePobrezaStInterno = valorFundoCombatePobrezaStInterno;
            ValorBaseCalculoFundoCombatePobrezaStInterno = valorBaseCalculoFundoCombatePobrezaStInterno;
            CodigoBeneficioFiscalUf = codigoBeneficioFiscalUf;
        }

        #endregion
    }
}
