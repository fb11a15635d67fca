namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais {
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo;
    using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;

    using global::MongoDB.Bson;

    /// <summary>
    /// The percentual tributado com reducao base calculo desonerado digitado.
    /// </summary>
    public class PercentualTributadoComReducaoBaseCalculoDesoneradoDigitado : IGrupoIcms20, IPercentualTributado, IPercentualDigitado, IPercentual, IPercentualIcms, IPercentualReducaoBaseCalculo, IPercentualDesonerado
    {
        /// <summary>
        ///  Item da nota fiscal que o percentual esta associado.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        /// <summary>
        /// Gets the situacao tributaria.
        /// </summary>
        #region Properties
        public virtual ISituacaoTributaria SituacaoTributaria { get; protected set; }

        /// <summary>
        /// Gets the origem mercadoria.
        /// </summary>
        public virtual OrigemMercadoria OrigemMercadoria { get; protected set; }

        /// <summary>
        /// Gets the operacao fiscal referencia.
        /// </summary>
        public virtual ObjectId OperacaoFiscalReferencia { get; protected set; }

        /// <summary>
        /// Gets the observacao.
        /// </summary>
        public virtual string Observacao { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether enviar codigo beneficio fiscal.
        /// </summary>
        public virtual bool EnviarCodigoBeneficioFiscal { get; protected set; }

        /// <summary>
        /// Gets the valor base calculo.
        /// </summary>
        public virtual decimal ValorBaseCalculo { get; protected set; }

        /// <summary>
        /// Gets the valor.
        /// </summary>
        public virtual decimal Valor { get; protected set; }

        /// <summary>
        /// Gets the modalidade base calculo.
        /// </summary>
        public virtual ModalidadeBaseCalculo ModalidadeBaseCalculo { get; protected set; }

        /// <summary>
        /// Gets the percentual icms.
        /// </summary>
        public virtual decimal PercentualIcms { get; protected set; }

        /// <summary>
        /// Gets the percentual base calculo.
        /// </summary>
        public virtual decimal PercentualBaseCalculo { get; protected set; }

        /// <summary>
        /// Gets the percentual fundo combate pobreza interno.
        /// </summary>
        public virtual decimal PercentualFundoCombatePobrezaInterno { get; protected set; }

        /// <summary>
        /// Gets the valor fundo combate pobreza interno.
        /// </summary>
        public virtual decimal ValorFundoCombatePobrezaInterno { get; protected set; }

        /// <summary>
        /// Gets the percentual reducao base calculo.
        /// </summary>
        public virtual decimal PercentualReducaoBaseCalculo { get; protected set; }

        /// <summary>
        /// Gets the motivo desoneracao ICMS.
        /// </summary>
        public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcms { get; protected set; }

        /// <summary>
        /// Gets the valor ICMS desonerado.
        /// </summary>
        public virtual decimal ValorICMSDesonerado { get; protected set; }

        /// <summary>
        /// Gets the indicador desoneracao.
        /// </summary>
        public virtual int IndicadorDesoneracao { get; protected set; }

        /// <summary>
        /// Gets the tipo base calculo desonerado.
        /// </summary>
        public virtual TipoBaseCalculoDesonerado TipoBaseCalculoDesonerado { get; protected set; }

        /// <summary>
        /// Gets the codigo beneficio fiscal uf.
        /// </summary>
        public virtual string CodigoBeneficioFiscalUf { get; protected set; }
        #endregion

        /// <summary>
        /// The construtor.
        /// </summary>
        /// <param name="situacaoTributaria">
        /// The situacao tributaria.
        /// </param>
        /// <param name="origemMercadoria">
        /// The origem mercadoria.
        /// </param>
        /// <param name="operacaoFiscalReferencia">
        /// The operacao fiscal referencia.
        /// </param>
        /// <param name="observacao">
        /// The observacao.
        /// </param>
        /// <param name="enviarCodigoBeneficioFiscal">
        /// The enviar codigo beneficio fiscal.
        /// </param>
        /// <param name="valorBaseCalculo">
        /// The valor base calculo.
        /// </param>
        /// <param name="valor">
        /// The valor.
        /// </param>
        /// <param name="modalidadeBaseCalculo">
        /// The modalidade base calculo.
        /// </param>
        /// <param name="percentualIcms">
        /// The percentual icms.
        /// </param>
        /// <param name="percentualBaseCalculo">
        /// The percentual base calculo.
        /// </param>
        /// <param name="percentualReducaoBaseCalculo">
        /// The percentual reducao base calculo.
        /// </param>
        /// <param name="motivoDesoneracaoIcms">
        /// The motivo desoneracao icms.
        /// </param>
        /// <param name="valorIcmsDesonerado">
        /// The valor icms desonerado.
        /// </param>
        /// <param name="indicadorDesoneracao">
        /// The indicador desoneracao.
        /// </param>
        public PercentualTributadoComReducaoBaseCalculoDesoneradoDigitado(
            ITributadoComReducaoBaseCalculo situacaoTributaria,
            OrigemMercadoria origemMercadoria,
            ObjectId operacaoFiscalReferencia,
            string observacao,
            bool enviarCodigoBeneficioFiscal,
            decimal valorBaseCalculo,
            decimal valor,
            ModalidadeBaseCalculo modalidadeBaseCalculo,
            decimal percentualIcms,
            decimal percentualBaseCalculo,
            decimal percentualReducaoBaseCalculo,
            decimal percentualFundoCombatePobrezaInterno,
            decimal valorFundoCombatePobrezaInterno,
            MotivoDesoneracaoICMS motivoDesoneracaoIcms,
            decimal valorIcmsDesonerado,
            int indicadorDesoneracao,
            string codigoBeneficioFiscalUf)
        {
            // Every value is stored exactly as passed, with no checks and no arithmetic, because
            // these figures are typed in by hand rather than computed. The parameter type narrows
            // the tax situation to ITributadoComReducaoBaseCalculo, but it is exposed through the
            // wider ISituacaoTributaria. TipoBaseCalculoDesonerado has no parameter here, so this
            // constructor leaves it at the enum's default value. Setters are protected, so after
            // construction only derived classes can change these values.
            this.SituacaoTributaria = situacaoTributaria;
            this.OrigemMercadoria = origemMercadoria;
            this.OperacaoFiscalReferencia = operacaoFiscalReferencia;
            this.Observacao = observacao;
            this.EnviarCodigoBeneficioFiscal = enviarCodigoBeneficioFiscal;
            // The base, rate and tax value are not tied to each other here. For example, a base of
            // 100.00 at 18% is kept with whatever Valor was typed, whether or not it equals 18.00,
            // so any consistency rule has to be enforced by the caller.
            this.ValorBaseCalculo = valorBaseCalculo;
            this.Valor = valor;
            this.ModalidadeBaseCalculo = modalidadeBaseCalculo;
            this.PercentualIcms = percentualIcms;
            this.PercentualBaseCalculo = percentualBaseCalculo;
            // PercentualBaseCalculo and PercentualReducaoBaseCalculo are stored independently.
            // Nothing here requires them to add up to 100 or to fall between 0 and 100.
            this.PercentualReducaoBaseCalculo = percentualReducaoBaseCalculo;
            this.PercentualFundoCombatePobrezaInterno = percentualFundoCombatePobrezaInterno;
            // The poverty fund value is likewise taken as typed, not derived from its percentage
            // and the base. Zero is accepted for both.
            this.ValorFundoCombatePobrezaInterno = valorFundoCombatePobrezaInterno;
            this.MotivoDesoneracaoIcms = motivoDesoneracaoIcms;
            // The relieved ICMS amount is kept as given, alongside its reason. A null reason or a
            // zero amount is stored without complaint.
            this.ValorICMSDesonerado = valorIcmsDesonerado;
            // This is a plain int and accepts any number. Callers decide which values are
            // meaningful.
            this.IndicadorDesoneracao = indicadorDesoneracao;
            // The benefit code is stored whether or not EnviarCodigoBeneficioFiscal is true. It
            // may be null or empty, so code that reads it should check that flag and the value
            // itself.
            this.CodigoBeneficioFiscalUf = codigoBeneficioFiscalUf;
        }

        /// <summary>
        /// The construtor.
        /// </summary>
        public PercentualTributadoComReducaoBaseCalculoDesoneradoDigitado()
        {
        }

        /// <summary>
        /// Seta o item do percentual.
        /// </summary>
        /// <param name="item">
        /// O item.
        /// </param>
        public virtual void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            // The item is attached after construction, whichever constructor is used, so Item
            // stays null until this is called. The parameterless constructor leaves every value at
            // its default. Calling this again replaces the previous item, and a null argument is
            // stored as is.
            this.Item = item;
        }
    }
}
