/*
 * Holds a set of typed-in ICMS group 70 figures for a goods item: tax situation, goods origin,
 * bases, amounts, percentages, poverty-fund values and a benefit code. None of these figures is
 * calculated here; the full constructor stores them exactly as given. Everything after
 * construction only reads them. PercentualMvaValido hides the MVA percentage unless the ST base
 * modality has code 4. SetarItem passes the ST amount plus the ST poverty-fund amount to an item's
 * tax totals and then keeps a reference to that item.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    /// <summary>
    /// Implements IGrupoIcms70. All setters are protected and all members are virtual, so values
    /// can change only inside this class or a subclass, and subclasses may override any getter.
    /// </summary>
    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaDigitado : IGrupoIcms70
    {
        /// <summary>
        /// Null until SetarItem runs. The shown code only writes this field and never reads it.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        /// <summary>
        /// Leaves every property at its default: decimals 0, the bool false, the ObjectId empty,
        /// and reference types null. PercentualMvaValido needs ModalidadeBaseCalculoSt, so it must
        /// be set before that getter is read.
        /// </summary>
        public PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaDigitado()
        {
        }

        /// <summary>
        /// Assigns each argument to the property of the same meaning, with no checks or rounding.
        /// The situation argument is of the narrower
        /// ITributadoComReducaoBaseCalculoESubstituicaoTributaria type but is stored as
        /// ISituacaoTributaria. That is allowed only because the former can be assigned to the
        /// latter.
        /// </summary>
        public PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaDigitado(ITributadoComReducaoBaseCalculoESubstituicaoTributaria situacaoTributaria,
                                                                                       OrigemMercadoria origemMercadoria,
                                                                                       ObjectId operacaoFiscalReferencia,
                                                                                       string observacao,
                                                                                       bool enviarCodigoBeneficioFiscal,
                                                                                       decimal valorBaseCalculoSt,
                                                                                       decimal valorSt,
                                                                                       decimal valorBaseCalculo,
                                                                                       decimal valor,
                                                                                       ModalidadeBaseCalculo modalidadeBaseCalculo,
                                                                                       ModalidadeBaseCalculoST modalidadeBaseCalculoSt,
                                                                                       decimal percentualIcms,
                                                                                       decimal percentualBaseCalculoSt,
                                                                                       decimal percentualMva,
                                                                                       decimal percentualInterno,
                                                                                       decimal percentualBaseCalculo,
                                                                                       decimal percentualReducaoBaseCalculoSt,
                                                                                       decimal percentualReducaoBaseCalculo,
                                                                                       decimal percentualFundoCombatePobrezaInterno,
                                                                                       decimal percentualFundoCombatePobrezaStInterno,
                                                                                       decimal valorFundoCombatePobrezaInterno,
                                                                                       decimal valorFundoCombatePobrezaStInterno,
                                                                                       decimal valorBaseCalculoFundoCombatePobrezaStInterno,
                                                                                       string codigoBeneficioFiscalUf)
        {
            // The assignment order differs from the parameter order but has no effect. Each line
            // sets an independent auto-property.
            PercentualIcms = percentualIcms;
            SituacaoTributaria = situacaoTributaria;
            OrigemMercadoria = origemMercadoria;                       
            OperacaoFiscalReferencia = operacaoFiscalReferencia;
            Observacao = observacao;
            EnviarCodigoBeneficioFiscal = enviarCodigoBeneficioFiscal;
            ValorBaseCalculoSt = valorBaseCalculoSt;
            ValorSt = valorSt;
            ValorBaseCalculo = valorBaseCalculo;
            Valor = valor;
            ModalidadeBaseCalculo = modalidadeBaseCalculo;
            ModalidadeBaseCalculoSt = modalidadeBaseCalculoSt;
            PercentualBaseCalculoSt = percentualBaseCalculoSt;
            PercentualMva = percentualMva;            
            PercentualInterno = percentualInterno;
            PercentualBaseCalculo = percentualBaseCalculo;
            PercentualReducaoBaseCalculoSt = percentualReducaoBaseCalculoSt;
            PercentualReducaoBaseCalculo = percentualReducaoBaseCalculo;
            PercentualFundoCombatePobrezaInterno = percentualFundoCombatePobrezaInterno;
            PercentualFundoCombatePobrezaStInterno = percentualFundoCombatePobrezaStInterno;
            ValorFundoCombatePobrezaInterno = valorFundoCombatePobrezaInterno;
            ValorFundoCombatePobrezaStInterno = valorFundoCombatePobrezaStInterno;
            ValorBaseCalculoFundoCombatePobrezaStInterno = valorBaseCalculoFundoCombatePobrezaStInterno;
            CodigoBeneficioFiscalUf = codigoBeneficioFiscalUf;
        }

        #region PROPRIEDADES

        public virtual ISituacaoTributaria SituacaoTributaria { get; protected set; }

        public virtual OrigemMercadoria OrigemMercadoria { get; protected set; }              
        
        public virtual ObjectId OperacaoFiscalReferencia { get; protected set; }

        public virtual string Observacao { get; protected set; }

        public virtual bool EnviarCodigoBeneficioFiscal { get; protected set; }

        public virtual decimal ValorBaseCalculoSt { get; protected set; }

        public virtual decimal ValorSt { get; protected set; }

        public virtual decimal ValorBaseCalculo { get; protected set; }

        public virtual decimal Valor { get; protected set; }        

        public virtual ModalidadeBaseCalculo ModalidadeBaseCalculo { get; protected set; }

        public virtual ModalidadeBaseCalculoST ModalidadeBaseCalculoSt { get; protected set; }

        public virtual decimal PercentualFundoCombatePobrezaStInterno { get; protected set; }

        public virtual decimal ValorFundoCombatePobrezaStInterno { get; protected set; }

        public virtual decimal ValorBaseCalculoFundoCombatePobrezaStInterno { get; protected set; }

        public virtual decimal PercentualIcms { get; protected set; }

        public virtual decimal PercentualBaseCalculoSt { get; protected set; }

        public virtual decimal PercentualMva { get; protected set; }

        /// <summary>
        /// Computed on every read rather than stored, so it always follows the current
        /// ModalidadeBaseCalculoSt and PercentualMva.
        /// </summary>
        public virtual decimal PercentualMvaValido
        {
            get
            {
                // Only ST modality code 4 lets the stored MVA through. For example, with
                // PercentualMva 40 and Codigo 4 the result is 40; with Codigo 0 or 5 it is 0.
                // Reading Codigo dereferences ModalidadeBaseCalculoSt, so that property must not
                // be null here.
                return ModalidadeBaseCalculoSt.Codigo != 4
                        ? decimal.Zero
                        : PercentualMva;
            }
        }

        public virtual decimal PercentualInterno { get; protected set; }

        public virtual decimal PercentualBaseCalculo { get; protected set; }

        public virtual decimal PercentualFundoCombatePobrezaInterno { get; protected set; }

        public virtual decimal ValorFundoCombatePobrezaInterno { get; protected set; }

        public virtual decimal PercentualReducaoBaseCalculoSt { get; protected set; }

        public virtual decimal PercentualReducaoBaseCalculo { get; protected set; }

        public virtual string CodigoBeneficioFiscalUf { get; protected set; }

        #endregion
        #region METODOS

        /// <summary>
        /// Only the substitution portion, ValorSt plus ValorFundoCombatePobrezaStInterno, goes to
        /// the item. Valor and ValorFundoCombatePobrezaInterno are not passed by this method. The
        /// item argument is dereferenced at once, so it must not be null.
        /// </summary>
        public virtual void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            // For example, ValorSt 12.50 and ValorFundoCombatePobrezaStInterno 1.25 pass 13.75.
            // Nothing in this class records that the sum was already passed, so a second call
            // passes it again.
            item.AdicionarImposto(ValorSt + ValorFundoCombatePobrezaStInterno);            

            // Passes the same sum as above, labeled with the Icms tax type, so both item totals
            // receive an identical amount from one call.
            item.AdicionarImpostoReformaTributaria(TipoImpostoReformaTributaria.Icms, ValorSt + ValorFundoCombatePobrezaStInterno);

            // Stored only after both calls on the item, so if either call throws, the field keeps
            // its previous value.
            Item = item;
        }

        #endregion
    }
}
