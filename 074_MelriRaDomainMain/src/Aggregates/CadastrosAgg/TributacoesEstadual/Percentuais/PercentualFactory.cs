/*
 * Collects ICMS rate settings through chained Setar calls into private fields, then turns them
 * into a single Percentual in Criar. Codes for the tax situation, goods origin and calculation
 * modalities are resolved into objects when they are set. Percentages, flags, motives and text are
 * stored as given. Criar tests the situation object against a fixed sequence of interfaces. In the
 * branch whose lambda runs, it picks an in-state or interstate class, and in some branches a
 * desonerated class, passing the stored fields to that constructor. SetarCodigoSituacaoTributaria
 * has to be called before Criar, because every branch depends on that field.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais {
    /// <summary>
    /// Mutable builder whose state persists across calls, so reusing one instance for a second
    /// Criar keeps every value from the first unless it is overwritten. Fields never set keep their
    /// defaults (0 for decimals, false for bools, null for references) and are passed that way to
    /// whichever constructor Criar picks.
    /// </summary>
    public class PercentualFactory {

        #region Variaveis
        /// <summary>
        /// Resolved in SetarCodigoSituacaoTributaria. Criar dispatches on the interfaces this
        /// object implements, and also reads its Codigo and ToCSTICMS in two of the desoneration
        /// checks.
        /// </summary>
        private ISituacaoTributaria _situacaoTributaria;
        /// <summary>
        /// Holds the default ObjectId until SetarOperacaoFiscalReferencia parses a valid string;
        /// passed to every constructor in Criar.
        /// </summary>
        private ObjectId _operacaoFiscalReferencia;
        private OrigemMercadoria _origemMercadoria;
        private string _observacao;
        /// <summary>
        /// Passed unchanged to every constructor in Criar, along with the origin, observation and
        /// operation reference.
        /// </summary>
        private bool _enviarCodigoBeneficioFiscal;
        private ModalidadeBaseCalculo _modalidadeBaseCalculo;
        private ModalidadeBaseCalculoST _modalidadeBaseCalculoSt;
        /// <summary>
        /// No range or sign check is applied to any percentage stored here; each value goes to the
        /// constructors exactly as the caller supplied it.
        /// </summary>
        private decimal _percentualIcms;
        private decimal _percentualBaseCalculoSt;
        private decimal _percentualBaseCalculo;
        private decimal _percentualMva;
        private decimal _percentualInterno;
        private decimal _percentualDiferimento;
        private decimal _percentualSimplesNacional;
        private decimal _percentualFundoCombatePobreza;
        /// <summary>
        /// Decides between the Interestadual class and its in-state counterpart in every branch of
        /// Criar. Only interstate constructors receive _percentualFundoCombatePobreza, though not
        /// every interstate constructor takes it.
        /// </summary>
        private bool _interestadual;
        /// <summary>
        /// Consulted by the reduction, reduction-plus-ST, reduction-plus-ST-with-deferral, pure ST
        /// and non-taxed branches of Criar to decide whether a Desonerado class is built.
        /// </summary>
        private MotivoDesoneracaoICMS _motivoDesoneracaoIcms;
        /// <summary>
        /// Read only by the two combined reduction-and-ST branches; there, a set ST motive is
        /// enough on its own to select the desonerated class.
        /// </summary>
        private MotivoDesoneracaoICMS _motivoDesoneracaoIcmsSt;
        private decimal _valorIcmsDesonerado;
        private decimal _valorIcmsStDesonerado;
        private decimal _percentualFundoCombatePobrezaInterno;
        private decimal _percentualFundoCombatePobrezaStInterno;
        /// <summary>
        /// Filled by SetarBaseCalculoStRetido, whose name differs from the field; read only by the
        /// previously-charged ST branch.
        /// </summary>
        private decimal _baseCalculoSt;
        private decimal _valorStRetido;
        private decimal _percentualSubstituicaoTributaria;
        private decimal _percentualBaseCalculoIcmsEfetivo;
        private decimal _percentualIcmsEfetivo;
        private TipoBaseCalculoFcpSt _tipoBaseCalculoFcpSt;
        private decimal _valorIcmsSubstituto;
        private decimal _percentualAdRem;
        private decimal _percentualAdRemRetido;
        private decimal _percentualAdRemDiferido;
        private decimal _percentualAdRemRetidoAnteriormente;
        /// <summary>
        /// Stored as a raw int without validation and passed only to the desonerated constructors.
        /// </summary>
        private int _indicadorDesoneracao;
        private TipoBaseCalculoDiferimento _tipoBaseCalculoDiferimento;
        private TipoBaseCalculoDesonerado _tipoBaseCalculoDesonerado;
        private decimal _percentualFundoCombatePobrezaDiferimento;
        /// <summary>
        /// Read only by the two deferral branches of Criar: reduction with ST and deferral, and
        /// deferral with reduction.
        /// </summary>
        private string _codigoBeneficioFiscal;
        /// <summary>
        /// Passed to the constructors in every branch of Criar except the
        /// reduction-with-ST-and-deferral branch.
        /// </summary>
        private string _codigoBeneficioFiscalUf;
        #endregion

        #region Propriedades
        #endregion

        #region Metodos Publicos

        /// <summary>
        /// One int serves two lookups. With csosn false it goes through ObterPorCodigo; with true
        /// it goes through ObterPorCodigoCsosn. The flag must therefore match the numbering the
        /// code comes from. The result replaces any situation set earlier, and with it the branch
        /// Criar will take.
        /// </summary>
        public virtual PercentualFactory SetarCodigoSituacaoTributaria(int codigoSituacaoTributaria, bool csosn = false) {
            this._situacaoTributaria = csosn ? SituacaoTributariaValueObjectService.ObterPorCodigoCsosn(codigoSituacaoTributaria) : SituacaoTributariaValueObjectService.ObterPorCodigo(codigoSituacaoTributaria);
            return this;
        }

        /// <summary>
        /// ObjectId.TryParse writes the default ObjectId into the field when the text is not a
        /// valid id. A bad or empty string therefore clears any earlier value instead of throwing,
        /// and the bool result is discarded.
        /// </summary>
        public virtual PercentualFactory SetarOperacaoFiscalReferencia(string operacaoFiscalReferencia) {
            ObjectId.TryParse(operacaoFiscalReferencia, out this._operacaoFiscalReferencia);
            return this;
        }

        /// <summary>
        /// The origin is looked up at set time, and Criar passes the resolved object rather than
        /// the code to every constructor.
        /// </summary>
        public virtual PercentualFactory SetarCodigoOrigemMercadoria(int codigoOrigemMercadoria) {
            this._origemMercadoria = OrigemMercadoriaValueObjectService.ObterOrigemMercadoriaPorCodigo(codigoOrigemMercadoria);
            return this;
        }

        public virtual PercentualFactory SetarObservacao(string observacao) {
            this._observacao = observacao;
            return this;
        }

        public virtual PercentualFactory SetarEnviarCodigoBeneficioFiscal(bool enviarCodigoBeneficioFiscal) {
            this._enviarCodigoBeneficioFiscal = enviarCodigoBeneficioFiscal;
            return this;
        }

        /// <summary>
        /// Resolved from its code at set time. It is not passed by the pure ST, Simples Nacional,
        /// fuel, previously-charged or non-taxed branches of Criar.
        /// </summary>
        public virtual PercentualFactory SetarModalidadeBaseCalculo(int codigoModalidadeBaseCalculo) {
            this._modalidadeBaseCalculo = ModalidadesBaseCalculo.ObterPorCodigo(codigoModalidadeBaseCalculo);
            return this;
        }

        public virtual PercentualFactory SetarPercentualIcms(decimal percentualIcms) {
            this._percentualIcms = percentualIcms;
            return this;
        }

        /// <summary>
        /// Used with the ST percentages by every branch that involves ST; the plain taxed and
        /// reduction-only branches do not receive it.
        /// </summary>
        public virtual PercentualFactory SetarModalidadeBaseCalculoSt(int codigoModalidadeBaseCalculoSt) {
            this._modalidadeBaseCalculoSt = ModalidadesBaseCalculoST.ObterPorCodigo(codigoModalidadeBaseCalculoSt);
            return this;
        }

        public virtual PercentualFactory SetarPercentualBaseCalculoSt(decimal percentualBaseCalculoSt) {
            this._percentualBaseCalculoSt = percentualBaseCalculoSt;
            return this;
        }

        public virtual PercentualFactory SetarPercentualBaseCalculo(decimal percentualBaseCalculo) {
            this._percentualBaseCalculo = percentualBaseCalculo;
            return this;
        }

        public virtual PercentualFactory SetarPercentualMva(decimal percentualMva) {
            this._percentualMva = percentualMva;
            return this;
        }

        public virtual PercentualFactory SetarPercentualInterno(decimal percentualInterno) {
            this._percentualInterno = percentualInterno;
            return this;
        }

        public virtual PercentualFactory SetarPercentualDiferimento(decimal percentualDiferimento) {
            this._percentualDiferimento = percentualDiferimento;
            return this;
        }

        public virtual PercentualFactory SetarPercentualSimplesNacional(decimal percentualSimplesNacional) {
            this._percentualSimplesNacional = percentualSimplesNacional;
            return this;
        }

        public virtual PercentualFactory SetarPercentualFundoCombatePobreza(decimal percentualFundoCombatePobreza) {
            this._percentualFundoCombatePobreza = percentualFundoCombatePobreza;
            return this;
        }

        public virtual PercentualFactory SetarInterestadual(bool interestadual) {
            this._interestadual = interestadual;
            return this;
        }

        /// <summary>
        /// The object is stored as given. Criar treats it as absent when it is null or when its
        /// Codigo equals 0, so a zero-code motive behaves exactly like no motive.
        /// </summary>
        public virtual PercentualFactory SetarMotivoDesoneracaoIcms(MotivoDesoneracaoICMS motivoDesoneracaoIcms) {
            this._motivoDesoneracaoIcms = motivoDesoneracaoIcms;
            return this;
        }

        public virtual PercentualFactory SetarMotivoDesoneracaoIcmsSt(MotivoDesoneracaoICMS motivoDesoneracaoIcmsSt) {
            this._motivoDesoneracaoIcmsSt = motivoDesoneracaoIcmsSt;
            return this;
        }

        public virtual PercentualFactory SetarValorIcmsDesonerado(decimal valorIcmsDesonerado) {
            this._valorIcmsDesonerado = valorIcmsDesonerado;
            return this;
        }

        public virtual PercentualFactory SetarIndicadorDesoneracao(int indicadorDesoneracao) {
            this._indicadorDesoneracao = indicadorDesoneracao;
            return this;
        }

        public virtual PercentualFactory SetarValorIcmsDesoneradoSubstituicaoTributaria(decimal valorIcmsDesoneradoSubstituicaoTributaria) {
            this._valorIcmsStDesonerado = valorIcmsDesoneradoSubstituicaoTributaria;
            return this;
        }

        public virtual PercentualFactory SetarPercentualFundoCombatePobrezaInterno(decimal percentualFundoCombatePobrezaInterno) {
            this._percentualFundoCombatePobrezaInterno = percentualFundoCombatePobrezaInterno;
            return this;
        }

        public virtual PercentualFactory SetarPercentualFundoCombatePobrezaStInterno(decimal percentualFundoCombatePobrezaStInterno) {
            this._percentualFundoCombatePobrezaStInterno = percentualFundoCombatePobrezaStInterno;
            return this;
        }

        /// <summary>
        /// Stores into _baseCalculoSt, the retained ST base that Criar hands to both
        /// previously-charged ST constructors.
        /// </summary>
        public virtual PercentualFactory SetarBaseCalculoStRetido(decimal baseCalculoStRetido) {
            this._baseCalculoSt = baseCalculoStRetido;
            return this;
        }

        public virtual PercentualFactory SetarValorIcmsStRetido(decimal valorStRetido) {
            this._valorStRetido = valorStRetido;
            return this;
        }

        public virtual PercentualFactory SetarPercentualSubstituicaoTributaria(decimal percentualSubstituicaoTributaria) {
            this._percentualSubstituicaoTributaria = percentualSubstituicaoTributaria;
            return this;
        }

        public virtual PercentualFactory SetarPercentualBaseCalculoIcmsEfetivo(decimal percentualBaseCalculoIcmsEfetivo) {
            this._percentualBaseCalculoIcmsEfetivo = percentualBaseCalculoIcmsEfetivo;
            return this;
        }

        public virtual PercentualFactory SetarPercentualIcmsEfetivo(decimal percentualIcmsEfetivo) {
            this._percentualIcmsEfetivo = percentualIcmsEfetivo;
            return this;
        }

        public virtual PercentualFactory SetarTipoBaseCalculoFcpSt(TipoBaseCalculoFcpSt tipoBaseCalculoFcpSt) {
            this._tipoBaseCalculoFcpSt = tipoBaseCalculoFcpSt;
            return this;
        }

        public virtual PercentualFactory SetarTipoBaseCalculoDiferimento(TipoBaseCalculoDiferimento tipoBaseCalculoDiferimento) {
            this._tipoBaseCalculoDiferimento = tipoBaseCalculoDiferimento;
            return this;
        }

        public virtual PercentualFactory SetarTipoBaseCalculoDesoneracao(TipoBaseCalculoDesonerado tipoBaseCalculoDesonerado) {
            this._tipoBaseCalculoDesonerado = tipoBaseCalculoDesonerado;
            return this;
        }

        public virtual PercentualFactory SetarValorIcmsSubstituto(decimal valorIcmsSubstituto) {
            this._valorIcmsSubstituto = valorIcmsSubstituto;
            return this;
        }

        public virtual PercentualFactory SetarPercentualAdRem(decimal percentualAdRem) {
            this._percentualAdRem = percentualAdRem;
            return this;
        }

        public virtual PercentualFactory SetarPercentualAdRemRetido(decimal percentualAdRemRetido) {
            this._percentualAdRemRetido = percentualAdRemRetido;
            return this;
        }

        public virtual PercentualFactory SetarPercentualAdRemDiferido(decimal percentualAdRemDiferido) {
            this._percentualAdRemDiferido = percentualAdRemDiferido;
            return this;
        }

        public virtual PercentualFactory SetarPercentualAdRemRetidoAnteriormente(decimal percentualAdRemRetidoAnteriormente) {
            this._percentualAdRemRetidoAnteriormente = percentualAdRemRetidoAnteriormente;
            return this;
        }

        public virtual PercentualFactory SetarCodigoBeneficioFiscal(string codigoBeneficioFiscal) {
            this._codigoBeneficioFiscal = codigoBeneficioFiscal;
            return this;
        }

        public virtual PercentualFactory SetarPercentualFundoCombatePobrezaDiferimento(decimal percentualFundoCombatePobrezaDiferimento) {
            this._percentualFundoCombatePobrezaDiferimento = percentualFundoCombatePobrezaDiferimento;
            return this;
        }

        public virtual PercentualFactory SetarCodigoBeneficioFiscalUf(string codigoBeneficioFiscalUf) {
            this._codigoBeneficioFiscalUf = codigoBeneficioFiscalUf;
            return this;
        }

        #endregion

        #region Metodos Criar

        public virtual Percentual Criar() {

            Percentual percentual = null;

            // Plain taxed case. The interstate class gets _percentualFundoCombatePobreza and
            // _percentualInterno in addition to the internal FCP rate; the in-state class gets
            // only the internal FCP rate.
            this._situacaoTributaria.ToDo<ITributado>(cst => percentual =
                this._interestadual
                    ? (Percentual)new PercentualTributadoInterestadual(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculo, this._percentualIcms, this._percentualFundoCombatePobreza, this._percentualInterno, this._percentualFundoCombatePobrezaInterno, this._codigoBeneficioFiscalUf)
                    : new PercentualTributado(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculo, this._percentualIcms, this._percentualFundoCombatePobrezaInterno, this._codigoBeneficioFiscalUf));

            // Single-phase own fuel tax receives no rates besides _percentualAdRem; modalities,
            // ICMS and FCP rates are not passed.
            this._situacaoTributaria.ToDo<ITributadoMonofasicaPropriaSobreCombustiveis>(cst => percentual =
                this._interestadual
                    ? (Percentual)new PercentualTributadoMonofasicaPropriaSobreCombustiveisInterestadual(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._percentualAdRem, this._codigoBeneficioFiscalUf)
                    : new PercentualTributadoMonofasicaPropriaSobreCombustiveis(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._percentualAdRem, this._codigoBeneficioFiscalUf));

            // Reduction branch. The base reduction percentage goes to all four variants, and a set
            // ICMS motive adds the motive, the indicator and _tipoBaseCalculoDesonerado.
            this._situacaoTributaria.ToDo<ITributadoComReducaoBaseCalculo>(cst => {
                // Example: a motive with Codigo 9 and _interestadual true builds
                // PercentualTributadoComReducaoBaseCalculoDesoneradoInterestadual. The same motive
                // with Codigo 0, or no motive at all, falls through to the plain reduction classes
                // below.
                if (this._motivoDesoneracaoIcms != null && !this._motivoDesoneracaoIcms.Codigo.Equals(0)) {
                    percentual = this._interestadual
                        ? (Percentual)new PercentualTributadoComReducaoBaseCalculoDesoneradoInterestadual(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculo, this._percentualIcms, this._percentualBaseCalculo, this._percentualFundoCombatePobrezaInterno, this._percentualFundoCombatePobreza, this._percentualInterno, this._motivoDesoneracaoIcms, this._indicadorDesoneracao, this._tipoBaseCalculoDesonerado, this._codigoBeneficioFiscalUf)
                        : new PercentualTributadoComReducaoBaseCalculoDesonerado(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculo, this._percentualIcms, this._percentualBaseCalculo, this._percentualFundoCombatePobrezaInterno, this._motivoDesoneracaoIcms, this._indicadorDesoneracao, this._tipoBaseCalculoDesonerado, this._codigoBeneficioFiscalUf);
                    return;
                }

                // Reached when no usable ICMS motive is set; the interstate class additionally
                // takes the plain FCP and internal rates.
                percentual =
                    this._interestadual
                        ? (Percentual)new PercentualTributadoComReducaoBaseCalculoInterestadual(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculo, this._percentualIcms, this._percentualBaseCalculo, this._percentualFundoCombatePobreza, this._percentualInterno, this._percentualFundoCombatePobrezaInterno, this._codigoBeneficioFiscalUf)
                        : new PercentualTributadoComReducaoBaseCalculo(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculo, this._percentualIcms, this._percentualBaseCalculo, this._percentualFundoCombatePobrezaInterno, this._codigoBeneficioFiscalUf);
            });

            // Reduction plus ST. Both ICMS and ST calculation data are passed, including the ST
            // modality, MVA, _tipoBaseCalculoFcpSt and the internal ST FCP rate.
            this._situacaoTributaria.ToDo<ITributadoComReducaoBaseCalculoESubstituicaoTributaria>(cst => {
                // Unlike the reduction-only branch, either motive triggers desoneration. For
                // example, an ICMS motive of null with an ST motive of Codigo 3 still selects the
                // Desonerado class, and both motives are passed on. _tipoBaseCalculoDesonerado is
                // not passed here.
                if ((this._motivoDesoneracaoIcms != null && !this._motivoDesoneracaoIcms.Codigo.Equals(0)) || (this._motivoDesoneracaoIcmsSt != null && !this._motivoDesoneracaoIcmsSt.Codigo.Equals(0))) {
                    percentual = this._interestadual
                        ? (Percentual)new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaDesoneradoInterestadual(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculo, this._percentualIcms, this._modalidadeBaseCalculoSt, this._percentualBaseCalculoSt, this._percentualMva, this._percentualInterno, this._percentualBaseCalculo, this._percentualFundoCombatePobreza, this._percentualFundoCombatePobrezaInterno, this._percentualFundoCombatePobrezaStInterno, this._tipoBaseCalculoFcpSt, this._motivoDesoneracaoIcms, this._motivoDesoneracaoIcmsSt, this._indicadorDesoneracao, this._codigoBeneficioFiscalUf)
                        : new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaDesonerado(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculo, this._percentualIcms, this._modalidadeBaseCalculoSt, this._percentualBaseCalculoSt, this._percentualMva, this._percentualInterno, this._percentualBaseCalculo, this._percentualFundoCombatePobrezaInterno, this._percentualFundoCombatePobrezaStInterno, this._tipoBaseCalculoFcpSt, this._motivoDesoneracaoIcms, this._motivoDesoneracaoIcmsSt, this._indicadorDesoneracao, this._codigoBeneficioFiscalUf);
                    return;
                }

                percentual =
                    this._interestadual
                        ? (Percentual)new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaInterestadual(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculo, this._percentualIcms, this._modalidadeBaseCalculoSt, this._percentualBaseCalculoSt, this._percentualMva, this._percentualInterno, this._percentualBaseCalculo, this._percentualFundoCombatePobreza, this._percentualFundoCombatePobrezaInterno, this._percentualFundoCombatePobrezaStInterno, this._tipoBaseCalculoFcpSt, this._codigoBeneficioFiscalUf)
                        : new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributaria(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculo, this._percentualIcms, this._modalidadeBaseCalculoSt, this._percentualBaseCalculoSt, this._percentualMva, this._percentualInterno, this._percentualBaseCalculo, this._percentualFundoCombatePobrezaInterno, this._percentualFundoCombatePobrezaStInterno, this._tipoBaseCalculoFcpSt, this._codigoBeneficioFiscalUf);
            });

            // Same selection rule as the reduction-plus-ST branch, with deferral data added.
            // _tipoBaseCalculoDiferimento, _percentualDiferimento, _codigoBeneficioFiscal and the
            // deferral FCP rate go to all four constructors, and none of them receives
            // _codigoBeneficioFiscalUf.
            this._situacaoTributaria.ToDo<ITributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimento>(cst => {
                if ((this._motivoDesoneracaoIcms != null && !this._motivoDesoneracaoIcms.Codigo.Equals(0)) || (this._motivoDesoneracaoIcmsSt != null && !this._motivoDesoneracaoIcmsSt.Codigo.Equals(0))) {
                    percentual = this._interestadual
                        ? (Percentual)new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaDesoneradoEDiferimentoInterestadual(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculo, this._percentualIcms, this._modalidadeBaseCalculoSt, this._percentualBaseCalculoSt, this._percentualMva, this._percentualInterno, this._percentualBaseCalculo, this._percentualFundoCombatePobreza, this._percentualFundoCombatePobrezaInterno, this._percentualFundoCombatePobrezaStInterno, this._tipoBaseCalculoFcpSt, this._motivoDesoneracaoIcms, this._motivoDesoneracaoIcmsSt, this._indicadorDesoneracao, this._tipoBaseCalculoDiferimento, this._percentualDiferimento, this._codigoBeneficioFiscal, this._percentualFundoCombatePobrezaDiferimento)
                        : new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoDesonerado(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculo, this._percentualIcms, this._modalidadeBaseCalculoSt, this._percentualBaseCalculoSt, this._percentualMva, this._percentualInterno, this._percentualBaseCalculo, this._percentualFundoCombatePobrezaInterno, this._percentualFundoCombatePobrezaStInterno, this._tipoBaseCalculoFcpSt, this._motivoDesoneracaoIcms, this._motivoDesoneracaoIcmsSt, this._indicadorDesoneracao, this._tipoBaseCalculoDiferimento, this._percentualDiferimento, this._codigoBeneficioFiscal, this._percentualFundoCombatePobrezaDiferimento);
                    return;
                }

                percentual =
                    this._interestadual
                        ? (Percentual)new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoInterestadual(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculo, this._percentualIcms, this._modalidadeBaseCalculoSt, this._percentualBaseCalculoSt, this._percentualMva, this._percentualInterno, this._percentualBaseCalculo, this._percentualFundoCombatePobreza, this._percentualFundoCombatePobrezaInterno, this._percentualFundoCombatePobrezaStInterno, this._tipoBaseCalculoFcpSt, this._tipoBaseCalculoDiferimento, this._percentualDiferimento, this._codigoBeneficioFiscal, this._percentualFundoCombatePobrezaDiferimento)
                        : new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimento(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculo, this._percentualIcms, this._modalidadeBaseCalculoSt, this._percentualBaseCalculoSt, this._percentualMva, this._percentualInterno, this._percentualBaseCalculo, this._percentualFundoCombatePobrezaInterno, this._percentualFundoCombatePobrezaStInterno, this._tipoBaseCalculoFcpSt, this._tipoBaseCalculoDiferimento, this._percentualDiferimento, this._codigoBeneficioFiscal, this._percentualFundoCombatePobrezaDiferimento);
            });

            // Simples Nacional form of reduction plus ST. It adds _percentualSimplesNacional to
            // the reduction-plus-ST inputs and has no desoneration check.
            this._situacaoTributaria.ToDo<ITributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional>(cst => percentual =
                this._interestadual
                    ? (Percentual)new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalInterestadual(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculo, this._percentualIcms, this._modalidadeBaseCalculoSt, this._percentualBaseCalculoSt, this._percentualMva, this._percentualInterno, this._percentualBaseCalculo, this._percentualSimplesNacional, this._percentualFundoCombatePobreza, this._percentualFundoCombatePobrezaInterno, this._percentualFundoCombatePobrezaStInterno, this._tipoBaseCalculoFcpSt, this._codigoBeneficioFiscalUf)
                    : new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculo, this._percentualIcms, this._modalidadeBaseCalculoSt, this._percentualBaseCalculoSt, this._percentualMva, this._percentualInterno, this._percentualBaseCalculo, this._percentualSimplesNacional, this._percentualFundoCombatePobrezaInterno, this._percentualFundoCombatePobrezaStInterno, this._tipoBaseCalculoFcpSt, this._codigoBeneficioFiscalUf));

            // ST without reduction takes the same inputs as the reduction-plus-ST branch minus
            // _percentualBaseCalculo, and has no desoneration check.
            this._situacaoTributaria.ToDo<ITributadoComSubstituicaoTributaria>(cst => percentual =
                this._interestadual
                    ? (Percentual)new PercentualTributadoComSubstituicaoTributariaInterestadual(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculo, this._percentualIcms, this._modalidadeBaseCalculoSt, this._percentualBaseCalculoSt, this._percentualMva, this._percentualInterno, this._percentualFundoCombatePobreza, this._percentualFundoCombatePobrezaInterno, this._percentualFundoCombatePobrezaStInterno, this._tipoBaseCalculoFcpSt, this._codigoBeneficioFiscalUf)
                    : new PercentualTributadoComSubstituicaoTributaria(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculo, this._percentualIcms, this._modalidadeBaseCalculoSt, this._percentualBaseCalculoSt, this._percentualMva, this._percentualInterno, this._percentualFundoCombatePobrezaInterno, this._percentualFundoCombatePobrezaStInterno, this._tipoBaseCalculoFcpSt, this._codigoBeneficioFiscalUf));

            // Fuel with retention responsibility receives only the own and retained ad rem rates
            // beyond the shared descriptive fields.
            this._situacaoTributaria.ToDo<ITributadoMonofasicaPropriaComResponsabilidadePelaRetencaoCombustiveis>(cst => percentual =
                this._interestadual
                    ? (Percentual)new PercentualTributadoMonofasicaPropriaComResponsabilidadePelaRetencaoCombustiveisInterestadual(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._percentualAdRem, this._percentualAdRemRetido, this._codigoBeneficioFiscalUf)
                    : new PercentualTributadoMonofasicaPropriaComResponsabilidadePelaRetencaoCombustiveis(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._percentualAdRem, this._percentualAdRemRetido, this._codigoBeneficioFiscalUf));
            
            // Simples Nacional taxed case. The in-state class needs only
            // _percentualSimplesNacional; the interstate class also takes the plain FCP and
            // internal rates.
            this._situacaoTributaria.ToDo<ITributadoSimplesNacional>(cst => percentual =
                this._interestadual
                    ? (Percentual)new PercentualTributadoSimplesNacionalInterestadual(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._percentualSimplesNacional, this._percentualFundoCombatePobreza, this._percentualInterno, this._codigoBeneficioFiscalUf)
                    : new PercentualTributadoSimplesNacional(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._percentualSimplesNacional, this._codigoBeneficioFiscalUf));

            // Pure ST uses the ST modality and ST base percentage rather than
            // _modalidadeBaseCalculo or _percentualBaseCalculo, but still passes _percentualIcms.
            this._situacaoTributaria.ToDo<ISubstituicaoTributaria>(cst => {
                // All three conditions must hold: a motive object exists, its Codigo is not 0, and
                // the situation's own Codigo equals 30. A situation of this kind with any other
                // Codigo goes to the plain ST classes, and a set motive is then ignored.
                if (this._motivoDesoneracaoIcms != null && !this._motivoDesoneracaoIcms.Codigo.Equals(0) && this._situacaoTributaria.Codigo.Equals(30)) {
                    percentual = this._interestadual
                        ? (Percentual)new PercentualSubstituicaoTributariaDesoneradoInterestadual(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculoSt, this._percentualBaseCalculoSt, this._percentualMva, this._percentualInterno, this._percentualFundoCombatePobreza, this._percentualIcms, this._percentualFundoCombatePobrezaStInterno, this._tipoBaseCalculoFcpSt, this._motivoDesoneracaoIcms, this._indicadorDesoneracao, this._codigoBeneficioFiscalUf)
                        : new PercentualSubstituicaoTributariaDesonerado(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculoSt, this._percentualBaseCalculoSt, this._percentualMva, this._percentualInterno, this._percentualIcms, this._percentualFundoCombatePobrezaStInterno, this._tipoBaseCalculoFcpSt, this._motivoDesoneracaoIcms, this._indicadorDesoneracao, this._codigoBeneficioFiscalUf);
                    return;
                }

                // Plain ST; the interstate class adds the plain FCP rate, and both classes keep
                // _percentualInterno.
                percentual =
                    this._interestadual
                        ? (Percentual)new PercentualSubstituicaoTributariaInterestadual(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculoSt, this._percentualBaseCalculoSt, this._percentualMva, this._percentualInterno, this._percentualFundoCombatePobreza, this._percentualIcms, this._percentualFundoCombatePobrezaStInterno, this._tipoBaseCalculoFcpSt, this._codigoBeneficioFiscalUf)
                        : new PercentualSubstituicaoTributaria(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculoSt, this._percentualBaseCalculoSt, this._percentualMva, this._percentualInterno, this._percentualIcms, this._percentualFundoCombatePobrezaStInterno, this._tipoBaseCalculoFcpSt, this._codigoBeneficioFiscalUf);
            });

            // Simples Nacional ST also carries _percentualBaseCalculo, placed after
            // _tipoBaseCalculoFcpSt. Its argument order therefore differs from the other ST
            // constructors, so edits must keep the positions aligned.
            this._situacaoTributaria.ToDo<ISubstituicaoTributariaSimplesNacional>(cst => percentual = 
                this._interestadual
                    ? (Percentual)new PercentualSubstituicaoTributariaSimplesNacionalInterestadual(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculoSt, this._percentualBaseCalculoSt, this._percentualMva, this._percentualInterno, this._percentualSimplesNacional, this._percentualFundoCombatePobreza, this._percentualIcms, this._percentualFundoCombatePobrezaStInterno, this._tipoBaseCalculoFcpSt, this._percentualBaseCalculo, this._codigoBeneficioFiscalUf)
                    : new PercentualSubstituicaoTributariaSimplesNacional(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculoSt, this._percentualBaseCalculoSt, this._percentualMva, this._percentualInterno, this._percentualSimplesNacional, this._percentualIcms, this._percentualFundoCombatePobrezaStInterno, this._tipoBaseCalculoFcpSt, this._percentualBaseCalculo, this._codigoBeneficioFiscalUf));

            // Deferral with reduction takes both _codigoBeneficioFiscal and
            // _codigoBeneficioFiscalUf, plus the deferral percentage and deferral base type; there
            // is no desoneration check.
            this._situacaoTributaria.ToDo<ITributadoComDiferimentoEReducaoBaseCalculo>(cst => percentual =
                this._interestadual
                    ? (Percentual)new PercentualTributadoComDiferimentoEReducaoBaseCalculoInterestadual(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculo, this._percentualIcms, this._percentualBaseCalculo, this._percentualDiferimento, this._percentualFundoCombatePobreza, this._percentualInterno, this._percentualFundoCombatePobrezaInterno, this._codigoBeneficioFiscal, this._tipoBaseCalculoDiferimento, this._codigoBeneficioFiscalUf)
                    : new PercentualTributadoComDiferimentoEReducaoBaseCalculo(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._modalidadeBaseCalculo, this._percentualIcms, this._percentualBaseCalculo, this._percentualDiferimento, this._percentualFundoCombatePobrezaInterno, this._codigoBeneficioFiscal, this._tipoBaseCalculoDiferimento, this._codigoBeneficioFiscalUf));

            // Fuel with deferred collection passes the ad rem rate and _percentualDiferimento.
            this._situacaoTributaria.ToDo<ITributadoMonofasicaSobreCombustiveisRecolhimentoDiferido>(cst => percentual =
                this._interestadual
                    ? (Percentual)new PercentualTributadoMonofasicaSobreCombustiveisRecolhimentoDiferidoInterestadual(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._percentualAdRem, this._percentualDiferimento, this._codigoBeneficioFiscalUf)
                    : new PercentualTributadoMonofasicaSobreCombustiveisRecolhimentoDiferido(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._percentualAdRem, this._percentualDiferimento, this._codigoBeneficioFiscalUf));

            // Previously charged ST uses the retained base and value, the ST rate, and the
            // effective base and ICMS rates. Only the in-state class takes _valorIcmsSubstituto;
            // only the interstate class takes _percentualInterno and the plain FCP rate.
            this._situacaoTributaria.ToDo<IICMSCobradoAnteriormentePorSubstituicaoTributaria>(cst => percentual =
                this._interestadual
                    ? (Percentual)new PercentualCobradoAnteriormentePorSubstituicaoTributariaInterestadual(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._percentualInterno, this._percentualFundoCombatePobreza, this._percentualFundoCombatePobrezaStInterno, this._baseCalculoSt, this._valorStRetido, this._percentualSubstituicaoTributaria, this._percentualBaseCalculoIcmsEfetivo, this._percentualIcmsEfetivo, this._codigoBeneficioFiscalUf)
                    : new PercentualCobradoAnteriormentePorSubstituicaoTributaria(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._percentualFundoCombatePobrezaStInterno, this._baseCalculoSt, this._valorStRetido, this._percentualSubstituicaoTributaria, this._percentualBaseCalculoIcmsEfetivo, this._percentualIcmsEfetivo, this._valorIcmsSubstituto, this._codigoBeneficioFiscalUf));

            // Fuel charged earlier receives only the previously retained ad rem rate.
            this._situacaoTributaria.ToDo<ITributadoMonofasicaSobreCombustiveisCobradaAnteriormente>(cst => percentual =
                this._interestadual
                    ? (Percentual)new PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormenteInterestadual(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._percentualAdRemRetidoAnteriormente, this._codigoBeneficioFiscalUf)
                    : new PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormente(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._percentualAdRemRetidoAnteriormente, this._codigoBeneficioFiscalUf));

            // Non-taxed branch; the plain in-state class takes no rates at all, only the shared
            // descriptive fields.
            this._situacaoTributaria.ToDo<INaoTributado>(cst => {
                // Besides a non-zero motive, the situation must return a non-null ToCSTICMS. When
                // it returns null, the motive and _valorIcmsDesonerado are dropped and the plain
                // non-taxed class is built.
                if (this._motivoDesoneracaoIcms != null && !this._motivoDesoneracaoIcms.Codigo.Equals(0) && this._situacaoTributaria.ToCSTICMS() != null) {
                    percentual = this._interestadual
                        ? (Percentual)new PercentualNaoTributadoDesoneradoInterestadual(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._motivoDesoneracaoIcms, this._valorIcmsDesonerado, this._percentualFundoCombatePobreza, this._percentualInterno, this._percentualIcms, this._indicadorDesoneracao, this._codigoBeneficioFiscalUf)
                        : new PercentualNaoTributadoDesonerado(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._motivoDesoneracaoIcms, this._valorIcmsDesonerado, this._percentualIcms, this._indicadorDesoneracao, this._codigoBeneficioFiscalUf);
                    return;
                }

                // The interstate non-taxed class still carries the plain FCP and internal rates.
                percentual =
                    this._interestadual ?
                    (Percentual)new PercentualNaoTributadoInterestadual(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._percentualFundoCombatePobreza, this._percentualInterno, this._codigoBeneficioFiscalUf)
                    : new PercentualNaoTributado(cst, this._operacaoFiscalReferencia, this._origemMercadoria, this._observacao, this._enviarCodigoBeneficioFiscal, this._codigoBeneficioFiscalUf);
            });

            return percentual;
        }

        #endregion

    }
}
