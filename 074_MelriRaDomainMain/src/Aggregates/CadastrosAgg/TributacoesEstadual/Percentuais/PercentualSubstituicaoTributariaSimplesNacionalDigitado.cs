/*
 * Holds ICMS substitution values for a Simples Nacional item as typed in, not calculated, and
 * hands them to a document item. Both constructors only store values: the full one copies every
 * argument as given with no checks, and the parameterless one leaves defaults. SetarItem passes
 * the combined substitution and poverty-fund amount to the item twice, once through the regular
 * tax call and once through the reform-tax call with type Nenhum, then keeps the item. The Simples
 * Nacional percentage is the only value later changed through a guarded method.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualSubstituicaoTributariaSimplesNacionalDigitado : IGrupoIcmsSn201, IPercentualInterno, IPercentualSubstituicaoTributaria, IPercentualDigitado, IPercentual, IPercentualIcms, IPercentualSimplesNacional
    {
        #region Atributos - 19
        public virtual ISituacaoTributaria SituacaoTributaria { get; protected set; }
        public virtual OrigemMercadoria OrigemMercadoria { get; protected set; }
        public virtual ObjectId OperacaoFiscalReferencia { get; protected set; }
        public virtual string Observacao { get; protected set; }
        public virtual bool EnviarCodigoBeneficioFiscal { get; protected set; }
        public virtual decimal ValorBaseCalculoSt { get; protected set; }
        public virtual decimal ValorSt { get; protected set; }
        public virtual ModalidadeBaseCalculoST ModalidadeBaseCalculoSt { get; protected set; }
        public virtual decimal PercentualFundoCombatePobrezaStInterno { get; protected set; }
        public virtual decimal ValorFundoCombatePobrezaStInterno { get; protected set; }
        public virtual decimal ValorBaseCalculoFundoCombatePobrezaStInterno { get; protected set; }
        public virtual decimal PercentualBaseCalculoSt { get; protected set; }
        public virtual decimal PercentualMva { get; protected set; }
        /// <summary>
        /// Exposes the MVA percentage only when the base-calculation modality has code 4 and
        /// returns 0 for any other code, while PercentualMva itself keeps the stored value. For
        /// example, code 4 with PercentualMva 40 yields 40, and any other code with the same 40
        /// yields 0.
        /// </summary>
        public virtual decimal PercentualMvaValido
        {
            get
            {
                return ModalidadeBaseCalculoSt.Codigo == 4 ? PercentualMva : 0;
            }
        }
        public virtual decimal PercentualInterno { get; protected set; }
        public virtual decimal PercentualSimplesNacional { get; protected set; }
        public virtual decimal PercentualIcms { get; protected set; }
        public virtual decimal ValorCreditoSimplesNacional { get; protected set; }
        public virtual string CodigoBeneficioFiscalUf { get; protected set; }
        #endregion

        #region Construtores - 02
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PercentualSubstituicaoTributariaSimplesNacionalDigitado(
          ISubstituicaoTributariaSimplesNacional situacaoTributaria,
          OrigemMercadoria origemMercadoria,
          ObjectId operacaoFiscalReferencia,
          string observacao,
          bool enviarCodigoBeneficioFiscal,
          decimal valorBaseCalculoSt,
          decimal valorSt,
          ModalidadeBaseCalculoST modalidadeBaseCalculoSt,
          decimal percentualBaseCalculoSt,
          decimal percentualMva,
          decimal percentualInterno,
          decimal percentualSimplesNacional,
          decimal percentualIcms,
          decimal valorCreditoSimplesNacional,
          decimal percentualFundoCombatePobrezaStInterno,
          decimal valorFundoCombatePobrezaStInterno,
          decimal valorBaseCalculoFundoCombatePobrezaStInterno,
          string codigoBeneficioFiscalUf)
        {
            // Arguments are stored exactly as passed, so zero, negative or null values arrive
            // unchanged, and no total such as ValorSt is recomputed from the percentages or bases.
            SituacaoTributaria = situacaoTributaria;
            OrigemMercadoria = origemMercadoria;
            OperacaoFiscalReferencia = operacaoFiscalReferencia;
            Observacao = observacao;
            EnviarCodigoBeneficioFiscal = enviarCodigoBeneficioFiscal;
            ValorBaseCalculoSt = valorBaseCalculoSt;
            ValorSt = valorSt;
            ModalidadeBaseCalculoSt = modalidadeBaseCalculoSt;
            PercentualBaseCalculoSt = percentualBaseCalculoSt;
            PercentualMva = percentualMva;
            PercentualInterno = percentualInterno;
            PercentualSimplesNacional = percentualSimplesNacional;
            PercentualIcms = percentualIcms;
            ValorCreditoSimplesNacional = valorCreditoSimplesNacional;
            PercentualFundoCombatePobrezaStInterno = percentualFundoCombatePobrezaStInterno;
            ValorFundoCombatePobrezaStInterno = valorFundoCombatePobrezaStInterno;
            ValorBaseCalculoFundoCombatePobrezaStInterno = valorBaseCalculoFundoCombatePobrezaStInterno;
            CodigoBeneficioFiscalUf = codigoBeneficioFiscalUf;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PercentualSubstituicaoTributariaSimplesNacionalDigitado()
        {
        }
        #endregion

        #region Propriedades - 01
        /// <summary>
        /// Set only by SetarItem, and only after both tax calls have run.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;
        #endregion

        #region Métodos Virtuais - 02
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            // The amount is ValorSt plus ValorFundoCombatePobrezaStInterno: ValorSt 12.50 with
            // poverty fund 2.00 sends 14.50. A null item fails here, before Item is assigned. Each
            // call to SetarItem passes the amount again.
            item.AdicionarImposto(ValorSt + ValorFundoCombatePobrezaStInterno);
            // The same sum goes to the reform-tax call with type Nenhum, so both calls on the item
            // receive equal amounts.
            item.AdicionarImpostoReformaTributaria(TipoImpostoReformaTributaria.Nenhum, ValorSt + ValorFundoCombatePobrezaStInterno);
            Item = item;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void AplicarPercentualSimplesNacional(decimal percentual)
        {
            // The check uses the condition percentual <= 0, so 0 or -1 fail it, while 0.01 passes.
            // The message is filled with the property name and the runtime type name, so a derived
            // class reports its own name.
            AssertionConcern.AssertArgumentFalse(percentual <= 0, string.Format(Messages.exception_Invalido, nameof(PercentualSimplesNacional), GetType().Name));
            // Replaces the stored percentage; the MVA percentage and the substitution amounts are
            // left unchanged.
            PercentualSimplesNacional = percentual;
        }
        #endregion
    }
}
