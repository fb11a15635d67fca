/*
 * Stores a set of tax values passed in as constructor arguments and computes nothing itself: base,
 * value, percentages, fund amounts and a benefit code are kept exactly as given. Every property
 * setter is protected, so outside code cannot change these values after construction. The one
 * exception is the Item reference, which is attached afterwards through SetarItem.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    using Aggregates.MovimentacoesAgg.Itens;
    using Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria;
    using Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
    using Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo;
    using Interfaces;
    using MongoDB.Bson;

    /// <summary>
    /// Implements four interfaces at once, so the same stored values serve any consumer typed
    /// against IPercentualTributado, IPercentualDigitado, IPercentualReducaoBaseCalculo or
    /// IGrupoIcms20.
    /// </summary>
    public class PercentualTributadoComReducaoBaseCalculoDigitado : IPercentualTributado, IPercentualDigitado, IPercentualReducaoBaseCalculo, IGrupoIcms20
    {
        /// <summary>
        /// Typed as the broader ISituacaoTributaria, while the parameterized constructor only
        /// accepts an ITributadoComReducaoBaseCalculo.
        /// </summary>
        public virtual ISituacaoTributaria SituacaoTributaria { get; protected set; }

        public virtual OrigemMercadoria OrigemMercadoria { get; protected set; }

        public virtual ObjectId OperacaoFiscalReferencia { get; protected set; }

        public virtual string Observacao { get; protected set; }

        public virtual bool EnviarCodigoBeneficioFiscal { get; protected set; }

        public virtual decimal ValorBaseCalculo { get; protected set; }

        public virtual decimal Valor { get; protected set; }

        public virtual ModalidadeBaseCalculo ModalidadeBaseCalculo { get; protected set; }

        public virtual decimal PercentualIcms { get; protected set; }

        public virtual decimal PercentualBaseCalculo { get; protected set; }

        public virtual decimal PercentualFundoCombatePobrezaInterno { get; protected set; }

        public virtual decimal ValorFundoCombatePobrezaInterno { get; protected set; }

        public virtual decimal PercentualReducaoBaseCalculo { get; protected set; }

        public virtual string CodigoBeneficioFiscalUf { get; protected set; }

        /// <summary>
        /// Neither constructor sets this, so it stays null until SetarItem is called, and no member
        /// of this class reads it.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        /// <summary>
        /// Replaces any item attached earlier, and passing null clears it.
        /// </summary>
        public virtual void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            Item = item;
        }

        public PercentualTributadoComReducaoBaseCalculoDigitado(ITributadoComReducaoBaseCalculo situacaoTributaria, OrigemMercadoria origemMercadoria, ObjectId operacaoFiscalReferencia, string observacao, bool enviarCodigoBeneficioFiscal, decimal valorBaseCalculo, decimal valor, ModalidadeBaseCalculo modalidadeBaseCalculo, decimal percentualIcms, decimal percentualBaseCalculo, decimal percentualReducaoBaseCalculo, decimal percentualFundoCombatePobrezaInterno, decimal valorFundoCombatePobrezaInterno, string codigoBeneficioFiscalUf)
        {
            SituacaoTributaria = situacaoTributaria;
            OrigemMercadoria = origemMercadoria;
            OperacaoFiscalReferencia = operacaoFiscalReferencia;
            Observacao = observacao;
            EnviarCodigoBeneficioFiscal = enviarCodigoBeneficioFiscal;
            ValorBaseCalculo = valorBaseCalculo;
            Valor = valor;
            ModalidadeBaseCalculo = modalidadeBaseCalculo;
            PercentualIcms = percentualIcms;
            PercentualBaseCalculo = percentualBaseCalculo;
            // The constructor takes percentualReducaoBaseCalculo before the two fund arguments,
            // which is not the order the properties are declared in, so match arguments to the
            // signature and not to the property list.
            PercentualReducaoBaseCalculo = percentualReducaoBaseCalculo;
            PercentualFundoCombatePobrezaInterno = percentualFundoCombatePobrezaInterno;
            ValorFundoCombatePobrezaInterno = valorFundoCombatePobrezaInterno;
            CodigoBeneficioFiscalUf = codigoBeneficioFiscalUf;
        }

        /// <summary>
        /// Leaves every decimal at zero and every reference property null, and only a subclass can
        /// fill them later through the protected setters.
        /// </summary>
        public PercentualTributadoComReducaoBaseCalculoDigitado()
        {
            
        }
    }
}
