/*
 * Holds, as they were typed in, the values of an ICMS taxation with deferral and base-calculation
 * reduction, exposed through IGrupoIcms51. The constructor copies each argument straight into its
 * property with no validation or recalculation. Stored amounts such as Valor, ValorDiferido and
 * ValorFundoCombatePobrezaInterno therefore need not agree with the stored rates. ValorOperacao is
 * the only value derived on each read, from ValorBaseCalculo and PercentualIcms through
 * CalculoService. A document item can be attached afterwards with SetarItem.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    /// <summary>
    /// Properties are virtual with protected setters, so after construction only this class or a
    /// subclass can change them, while outside code reads them.
    /// </summary>
    public class PercentualTributadoComDiferimentoEReducaoBaseCalculoDigitado : IGrupoIcms51
    {


        public virtual ISituacaoTributaria SituacaoTributaria { get; protected set; }


        public virtual OrigemMercadoria OrigemMercadoria { get; protected set; }

        public virtual ObjectId OperacaoFiscalReferencia { get; protected set; }

        public virtual string Observacao { get; protected set; }

        public virtual bool EnviarCodigoBeneficioFiscal { get; protected set; }

        /// <summary>
        /// VALOR BASE CALCULO
        /// </summary>
        public virtual decimal ValorBaseCalculo { get; protected set; }

        /// <summary>
        /// VALOR ICMS
        /// </summary>
        public virtual decimal Valor { get; protected set; }

        /// <summary>
        /// MODALIDADE BASE CALCULO
        /// </summary>
        public virtual ModalidadeBaseCalculo ModalidadeBaseCalculo { get; protected set; }

        /// <summary>
        /// PERCENTUAL ICMS
        /// </summary>
        public virtual decimal PercentualIcms { get; protected set; }


        /// <summary>
        /// PERCENTUAL BASE CALCULO
        /// </summary>
        public virtual decimal PercentualBaseCalculo { get; protected set; }

        /// <summary>
        /// PERCENTUAL FUNDO COMBATE POBREZA
        /// </summary>
        public virtual decimal PercentualFundoCombatePobrezaInterno { get; protected set; }

        /// <summary>
        /// VALOR FUNDO COMBATE POBREZA
        /// </summary>
        public virtual decimal ValorFundoCombatePobrezaInterno { get; protected set; }

        /// <summary>
        /// PERCENTUAL DIFERIMENTO
        /// </summary>
        public virtual decimal PercentualDiferimento { get; protected set; }

        /// <summary>
        /// VALOR DA OPERAÇÃO
        /// </summary>
        public virtual decimal ValorOperacao => CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualIcms);

        /// <summary>
        /// VALOR ICMS DIFERIDO
        /// </summary>
        public virtual decimal ValorDiferido { get; protected set; }

        /// <summary>
        /// PERCENTUAL REDUCAO BASE CALCULO
        /// </summary>
        public virtual decimal PercentualReducaoBaseCalculo { get; protected set; }

        /// <summary>
        /// CODIGO BENEFICIO FISCAL
        /// </summary>
        public virtual string CodigoBeneficioFiscal { get; protected set; }

        /// <summary>
        /// CODIGO BENEFICIO FISCAL UF
        /// </summary>
        public virtual string CodigoBeneficioFiscalUf { get; protected set; }

        /// <summary>
        /// Replaces any previously attached item, and a null argument is stored as it is.
        /// </summary>
        public virtual void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            Item = item;
        }

        /// <summary>
        /// Protected so subclasses can reach the item given to SetarItem; it stays null until that
        /// method is called.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;
        /// <summary>
        /// Leaves every property at its default: decimals at zero, strings and interface references
        /// null, and ObjectId at its default value.
        /// </summary>
        public PercentualTributadoComDiferimentoEReducaoBaseCalculoDigitado()
        {
        }

        /// <summary>
        /// Argument order differs from declaration order: the deferral rate and deferred value come
        /// before the base-reduction rate and the poverty-fund pair. Since most of these parameters
        /// are decimals, a swapped argument still compiles.
        /// </summary>
        public PercentualTributadoComDiferimentoEReducaoBaseCalculoDigitado(ITributadoComDiferimentoEReducaoBaseCalculo situacaoTributaria, OrigemMercadoria origemMercadoria, ObjectId operacaoFiscalReferencia, string observacao, bool enviarCodigoBeneficioFiscal, decimal valorBaseCalculo, decimal valor, ModalidadeBaseCalculo modalidadeBaseCalculo, decimal percentualIcms, decimal percentualBaseCalculo, decimal percentualDiferimento, decimal valorDiferido, decimal percentualReducaoBaseCalculo, decimal percentualFundoCombatePobrezaInterno, decimal valorFundoCombatePobrezaInterno, string codigoBeneficioFiscal, string codigoBeneficioFiscalUf)
        {
            // The narrower ITributadoComDiferimentoEReducaoBaseCalculo argument is stored through
            // the broader ISituacaoTributaria type, so readers of the property see only that
            // interface's members.
            SituacaoTributaria = situacaoTributaria;
            OrigemMercadoria = origemMercadoria;
            OperacaoFiscalReferencia = operacaoFiscalReferencia;
            Observacao = observacao;
            EnviarCodigoBeneficioFiscal = enviarCodigoBeneficioFiscal;
            // This base, together with PercentualIcms, feeds ValorOperacao, which is recomputed
            // from both on every read rather than stored.
            ValorBaseCalculo = valorBaseCalculo;
            // The ICMS value is kept exactly as typed and is not computed from the base and rate
            // here.
            Valor = valor;
            ModalidadeBaseCalculo = modalidadeBaseCalculo;
            PercentualIcms = percentualIcms;
            PercentualBaseCalculo = percentualBaseCalculo;
            PercentualDiferimento = percentualDiferimento;
            ValorDiferido = valorDiferido;
            PercentualReducaoBaseCalculo = percentualReducaoBaseCalculo;
            PercentualFundoCombatePobrezaInterno = percentualFundoCombatePobrezaInterno;
            ValorFundoCombatePobrezaInterno = valorFundoCombatePobrezaInterno;
            CodigoBeneficioFiscal = codigoBeneficioFiscal;
            CodigoBeneficioFiscalUf = codigoBeneficioFiscalUf;
        }
    }
}
