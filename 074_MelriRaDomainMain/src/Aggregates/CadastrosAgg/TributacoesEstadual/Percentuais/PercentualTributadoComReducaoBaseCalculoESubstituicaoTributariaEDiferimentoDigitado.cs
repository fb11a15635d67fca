/*
 * Holds one ICMS group 90 tax entry that combines a reduced calculation base, tax substitution
 * (ST) and deferral. Every amount, rate and mode is passed ready-made into the constructor and
 * stored as is; outside code can only read the values, because the setters are protected. Only two
 * values are worked out on read: the valid MVA rate and the operation value. SetarItem is the one
 * step that acts on another object: it adds the ST amount plus the ST poverty-fund amount to a
 * document item, then keeps a reference to that item.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    /// <summary>
    /// Implements the group 90, ST, deferral-base and IPercentualDigitado contracts by storing the
    /// supplied values, without computing the totals itself.
    /// </summary>
    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoDigitado : 
        IGrupoIcms90, IPercentualSubstituicaoTributaria, IPercentualDigitado, BaseCalculoDiferimento
    {

        /// <summary>
        /// Stays null until SetarItem assigns it, and SetarItem is the only place in this class
        /// that does.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        /// <summary>
        /// Leaves every property at its default: null references, zero decimals and an empty
        /// ObjectId. Only the protected setters or a derived class can fill them in afterwards.
        /// </summary>
        public PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoDigitado()
        {
        }

        public PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoDigitado(
            ITributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimento situacaoTributaria,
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
            TipoBaseCalculoDiferimento tipoBaseCalculoDiferimento,
            decimal percentualDiferimento,
            decimal valorDiferido,
            string codigoBeneficioFiscalUf,
            decimal percentualFundoCombatePobrezaDiferimento,
            decimal valorFundoCombatePobrezaDiferimento,
            decimal valorFundoCombatePobrezaEfetivo)
        {
            // The argument is a narrower situation type, but it is stored in the wider
            // ISituacaoTributaria property.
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
            PercentualIcms = percentualIcms;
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
            TipoBaseCalculoDiferimento = tipoBaseCalculoDiferimento;
            PercentualDiferimento = percentualDiferimento;
            ValorDiferido = valorDiferido;
            // The same codigoBeneficioFiscalUf argument goes into both CodigoBeneficioFiscal and
            // CodigoBeneficioFiscalUf, so the two start out equal. After that, a derived class can
            // change either one on its own through its protected setter.
            CodigoBeneficioFiscal = codigoBeneficioFiscalUf;
            PercentualFundoCombatePobrezaDiferimento = percentualFundoCombatePobrezaDiferimento;
            ValorFundoCombatePobrezaDiferimento = valorFundoCombatePobrezaDiferimento;
            ValorFundoCombatePobrezaEfetivo = valorFundoCombatePobrezaEfetivo;
            CodigoBeneficioFiscalUf = codigoBeneficioFiscalUf;
        }

        /// <summary>
        /// Every property is virtual and has a protected setter, so only this class or a subclass
        /// can change the values once the object is built.
        /// </summary>
        public virtual ISituacaoTributaria SituacaoTributaria { get; protected set; }
        public virtual OrigemMercadoria OrigemMercadoria { get; protected set; }
        public virtual ObjectId OperacaoFiscalReferencia { get; protected set; }
        public virtual string Observacao { get; protected set; }
        public virtual bool EnviarCodigoBeneficioFiscal { get; protected set; }
        public virtual string CodigoBeneficioFiscalUf { get; protected set; }

        public virtual decimal ValorBaseCalculoSt { get; protected set; }
        public virtual decimal ValorSt { get; protected set; }
        public virtual decimal ValorBaseCalculo { get; protected set; }
        public virtual decimal Valor { get; protected set; }

        public virtual ModalidadeBaseCalculo ModalidadeBaseCalculo { get; protected set; }
        public virtual ModalidadeBaseCalculoST ModalidadeBaseCalculoSt { get; protected set; }

        #region Fundo Combate a Pobreza ST
        public virtual decimal PercentualFundoCombatePobrezaStInterno { get; protected set; }
        public virtual decimal ValorFundoCombatePobrezaStInterno { get; protected set; }
        public virtual decimal ValorBaseCalculoFundoCombatePobrezaStInterno { get; protected set; }
        #endregion

        #region ST
        /// <summary>
        /// PercentualIcms serves the ST group and is also the rate that ValorOperacao applies to
        /// ValorBaseCalculo.
        /// </summary>
        public virtual decimal PercentualIcms { get; protected set; }
        public virtual decimal PercentualBaseCalculoSt { get; protected set; }
        public virtual decimal PercentualMva { get; protected set; }

        /// <summary>
        /// Exposes the MVA rate only when the ST base mode permits it, and zero in every other
        /// case.
        /// </summary>
        public virtual decimal PercentualMvaValido
        {
            get
            {
                // Only mode code 4 passes the stored rate through. For example, with PercentualMva
                // 40, code 4 gives 40 and any other code gives 0. The value is worked out again on
                // each read, so it always follows the current mode.
                return ModalidadeBaseCalculoSt.Codigo == 4
                    ? PercentualMva
                    : decimal.Zero;
            }
        }
        #endregion

        #region Interno
        public virtual decimal PercentualInterno { get; protected set; }
        public virtual decimal PercentualBaseCalculo { get; protected set; }
        public virtual decimal PercentualFundoCombatePobrezaInterno { get; protected set; }
        public virtual decimal ValorFundoCombatePobrezaInterno { get; protected set; }
        #endregion

        #region Redução da base de calculo de ST
        public virtual decimal PercentualReducaoBaseCalculoSt { get; protected set; }
        #endregion

        #region Redução da base de calculo de ICMS
        public virtual decimal PercentualReducaoBaseCalculo { get; protected set; }
        #endregion


        /// <summary>
        /// Adds ValorSt + ValorFundoCombatePobrezaStInterno to the item through two calls. For
        /// example, ValorSt 12.50 and ST fund 1.00 send 13.50 to both calls. The own ICMS Valor and
        /// the deferred amounts are not part of this sum. Nothing guards against repeated calls,
        /// and each call makes both additions again.
        /// </summary>
        public virtual void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            // A null item throws here, before either addition and before Item is assigned.
            item.AdicionarImposto(ValorSt + ValorFundoCombatePobrezaStInterno);
            // Records the same sum under the Icms kind for the tax-reform figures, so these two
            // amounts stay matched.
            item.AdicionarImpostoReformaTributaria(TipoImpostoReformaTributaria.Icms, ValorSt + ValorFundoCombatePobrezaStInterno);

            // Assigned only after both additions succeed. If either addition throws, Item keeps
            // its previous value.
            Item = item;
        }

        #region Diferimento

        public virtual TipoBaseCalculoDiferimento TipoBaseCalculoDiferimento { get; protected set; }
        public virtual decimal PercentualDiferimento { get; protected set; }
        /// <summary>
        /// Not stored and not set by the constructor. It is computed on every read by
        /// CalculoService from ValorBaseCalculo and PercentualIcms, so it follows any later change
        /// to those two values.
        /// </summary>
        public virtual decimal ValorOperacao { get { return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualIcms); } }
        /// <summary>
        /// Stored as passed in. It is not derived here from ValorOperacao or PercentualDiferimento,
        /// so keeping it consistent with them is up to the caller.
        /// </summary>
        public virtual decimal ValorDiferido { get; protected set; }
        public virtual string CodigoBeneficioFiscal { get; protected set; }
        public virtual decimal PercentualFundoCombatePobrezaDiferimento { get; protected set; }
        public virtual decimal ValorFundoCombatePobrezaDiferimento { get; protected set; }
        /// <summary>
        /// Like the other deferral values, the effective poverty-fund amount is taken as given,
        /// with no check against the fund's deferral values.
        /// </summary>
        public virtual decimal ValorFundoCombatePobrezaEfetivo { get; protected set; }
        #endregion
    }
}
