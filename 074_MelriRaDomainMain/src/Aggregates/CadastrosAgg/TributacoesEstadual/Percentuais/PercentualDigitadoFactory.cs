using System;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    /// <summary>
    /// A mutable builder that holds one set of typed-in values. Criar only reads the fields and
    /// never resets them, so calling Criar again after more setter calls builds from the old values
    /// plus the new ones. Every setter and Criar are virtual and can be overridden. Callers should
    /// keep one instance per percentage they build, or overwrite every relevant value before
    /// reusing it.
    /// </summary>
    public class PercentualDigitadoFactory
    {
        private ISituacaoTributaria _situacaoTributaria = null;
        /// <summary>
        /// ObjectId.Empty stays here when SetarOperacaoFiscalReferencia is never called, and also
        /// when it is given text that does not parse. Either way every constructor in Criar
        /// receives Empty rather than a failure.
        /// </summary>
        private ObjectId _operacaoFiscalReferencia = ObjectId.Empty;
        /// <summary>
        /// Null until SetarCodigoOrigemMercadoria runs, and null again when that lookup does not
        /// yield an OrigemMercadoria. Whatever is here goes unchanged into every constructor.
        /// </summary>
        private OrigemMercadoria _origemMercadoria = null;
        /// <summary>
        /// Starts as an empty string, but SetarObservacao stores whatever it gets, null included.
        /// Every constructor receives the field as it stands.
        /// </summary>
        private string _observacao = string.Empty;
        private bool _enviarCodigoBeneficioFiscal = false;
        /// <summary>
        /// Both modality references stay null unless their setter runs. Branches that take them
        /// pass null through when they were never set.
        /// </summary>
        private ModalidadeBaseCalculo _modalidadeBaseCalculo = null;
        private ModalidadeBaseCalculoST _modalidadeBaseCalculoSt = null;
        /// <summary>
        /// Every decimal from here on starts at decimal.Zero. A branch whose constructor takes a
        /// value that was never set therefore gets zero rather than an error. Criar never checks
        /// whether a value was supplied.
        /// </summary>
        private decimal _percentualIcms = decimal.Zero;
        private decimal _percentualBaseCalculoSt = decimal.Zero;
        private decimal _percentualBaseCalculo = decimal.Zero;
        private decimal _percentualMva = decimal.Zero;
        private decimal _percentualInterno = decimal.Zero;
        private decimal _percentualDiferimento = decimal.Zero;
        private decimal _valorRetidoAnteriormente = decimal.Zero;
        private decimal _percentualSimplesNacional = decimal.Zero;
        private decimal _valorBaseCalculo = decimal.Zero;
        private decimal _valorIcms = decimal.Zero;
        private decimal _percentualReducaoBaseCalculo = decimal.Zero;
        private decimal _valorBaseCalculoSt = decimal.Zero;
        private decimal _percentualReducaoBaseCalculoSt = decimal.Zero;
        private decimal _valorCreditoSimplesNacional = decimal.Zero;
        private decimal _valorSubstituicaoTributaria = decimal.Zero;
        private decimal _valorDiferido = decimal.Zero;
        private decimal _percentualFundoCombatePobrezaInterno = decimal.Zero;
        private decimal _percentualFundoCombatePobrezaStInterno = decimal.Zero;
        private decimal _baseCalculoStRetido = decimal.Zero;
        private decimal _valorIcmsStRetido = decimal.Zero;
        private decimal _valorIcmsRetido = decimal.Zero;
        private decimal _percentualSubstituicaoTributaria = decimal.Zero;
        private decimal _valorFundoCombatePobrezaInterno = decimal.Zero;
        private decimal _valorFundoCombatePobrezaStInterno = decimal.Zero;
        private decimal _percentualBaseCalculoIcmsEfetivo = decimal.Zero;
        private decimal _percentualIcmsEfetivo = decimal.Zero;
        /// <summary>
        /// Criar treats a null reason and a reason whose Codigo is 0 the same way, as no
        /// desoneration. It reads this field in the reduction, reduction plus ST, reduction plus ST
        /// with deferral, ISubstituicaoTributaria and INaoTributado blocks.
        /// </summary>
        private MotivoDesoneracaoICMS _motivoDesoneracaoIcms = null;
        /// <summary>
        /// Read only by the two blocks that combine base reduction with ST, with and without
        /// deferral. In those blocks a non-zero reason here is enough to choose the desonerated
        /// class, even when the ICMS reason is absent.
        /// </summary>
        private MotivoDesoneracaoICMS _motivoDesoneracaoIcmsSt = null;
        private decimal _valorIcmsDesonerado = decimal.Zero;
        private decimal _valorIcmsDesoneradoSubstituicaoTributaria = decimal.Zero;
        private decimal _valorBaseCalculoFundoCombatePobrezaStInterno = decimal.Zero;
        /// <summary>
        /// False by default, so every block builds its local class unless SetarInterestadual(true)
        /// was called. The flag alone picks between the two constructors of each pair.
        /// </summary>
        private bool _interestadual = false;
        /// <summary>
        /// Passed only to interstate classes, and never to the four fuel-related pairs. Setting it
        /// has no effect when _interestadual is false.
        /// </summary>
        private decimal _percentualFundoCombatePobreza = decimal.Zero;
        private decimal _valorIcmsSubstituto = decimal.Zero;
        private decimal _percentualAdRem = decimal.Zero;
        private decimal _valorAdRem = decimal.Zero;
        private decimal _percentualAdRemRetido = decimal.Zero;
        private decimal _valorAdRemRetido = decimal.Zero;
        private decimal _percentualAdRemDiferido = decimal.Zero;
        private decimal _valorAdRemDiferido = decimal.Zero;
        private decimal _percentualAdRemRetidoAnteriormente = decimal.Zero;
        private decimal _valorAdRemRetidoAnteriormente = decimal.Zero;
        private decimal _quantidadeTributada = decimal.Zero;
        private decimal _quantidadeTributadaRetidaAnteriormente = decimal.Zero;
        private decimal _quantidadeTributadaRetida = decimal.Zero;
        private decimal _valorIcmsOperacao = decimal.Zero;
        /// <summary>
        /// Reaches only the two deferral-with-reduction branches. The reduction plus ST plus
        /// deferral branch takes this code instead of the UF code, while the deferral plus
        /// reduction branch takes both.
        /// </summary>
        private string _codigoBeneficioFiscal = string.Empty;
        /// <summary>
        /// Zero unless set. It is passed only to the desonerated constructors of the reduction,
        /// reduction plus ST, reduction plus ST with deferral, ISubstituicaoTributaria and
        /// INaoTributado blocks.
        /// </summary>
        private int _indicadorDesoneracao = 0;
        /// <summary>
        /// Defaults to TipoBaseCalculoDiferimento.Percentual. It is read only by the reduction plus
        /// ST plus deferral block, in both its desonerated and plain forms.
        /// </summary>
        private TipoBaseCalculoDiferimento _tipoBaseCalculoDiferimento = TipoBaseCalculoDiferimento.Percentual;
        private decimal _percentualFundoCombatePobrezaDiferimento = decimal.Zero;
        private decimal _valorFundoCombatePobrezaDiferimento = decimal.Zero;
        private decimal _valorFundoCombatePobrezaEfetivo = decimal.Zero;
        /// <summary>
        /// Passed as the last argument of every constructor except those of the reduction plus ST
        /// plus deferral block, which end with the deferral FCP values instead.
        /// </summary>
        private string _codigoBeneficioFiscalUf = string.Empty;
		
         /// <summary>
         /// Resolves the tax situation for the given code through
         /// SituacaoTributariaValueObjectService and keeps it as ISituacaoTributaria. The `as` cast
         /// yields null instead of throwing when the lookup returns something that does not
         /// implement the interface, and that null then reaches Criar. A later call replaces the
         /// earlier situation, and with it the branch Criar will take.
         /// </summary>
         public virtual PercentualDigitadoFactory SetarCodigoSituacaoTributaria(Int32 codigoSituacaoTributaria)
    	{
    		this._situacaoTributaria = SituacaoTributariaValueObjectService.ObterPorCodigo(codigoSituacaoTributaria) as ISituacaoTributaria;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Stores the reference operation id parsed from its 24-character hex text form. Every
    	/// constructor receives it. The fuel, previously-collected and non-taxed classes take it
    	/// ahead of the origin, while all the others take it right after the origin, so the two are
    	/// not interchangeable when a call is edited.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarOperacaoFiscalReferencia(string operacaoFiscalReferencia)
    	{ 
    		// The bool result of TryParse is dropped. When the text does not parse, the out
    		// parameter is set to the default ObjectId, which equals ObjectId.Empty, and any id
    		// stored by an earlier call is lost. The chain carries on without raising an error.
    		ObjectId.TryParse(operacaoFiscalReferencia, out this._operacaoFiscalReferencia);
    
    		return this;
    	}
    
    	/// <summary>
    	/// Looks up the goods origin for the numeric code and keeps it only if the result is an
    	/// OrigemMercadoria. Otherwise the `as` cast stores null. Every constructor in Criar
    	/// receives this value, in the position noted on SetarOperacaoFiscalReferencia.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarCodigoOrigemMercadoria(Int32 codigoOrigemMercadoria)
    	{
    		this._origemMercadoria = OrigemMercadoriaValueObjectService.ObterOrigemMercadoriaPorCodigo(codigoOrigemMercadoria) as OrigemMercadoria;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Stored as given, so a null argument replaces the empty default with null. Every
    	/// constructor in Criar receives it.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarObservacao(string observacao)
    	{
    		this._observacao = observacao;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The flag is handed to every constructor in Criar. Criar never tests it itself, and it
    	/// does not decide whether either benefit code is passed.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarEnviarCodigoBeneficioFiscal(Boolean enviarCodigoBeneficioFiscal)
    	{
    		this._enviarCodigoBeneficioFiscal = enviarCodigoBeneficioFiscal;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Looks up the base calculation modality by code, storing whatever ObterPorCodigo returns.
    	/// The value is read by the plain taxed, reduction, reduction plus ST (with and without
    	/// deferral), Simples Nacional with reduction and ST, taxed-with-ST and
    	/// deferral-with-reduction branches. It is ignored by the fuel, Simples Nacional, ST-only,
    	/// previously-collected and non-taxed branches.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarModalidadeBaseCalculo(Int32 codigoModalidadeBaseCalculo)
    	{
    		this._modalidadeBaseCalculo = ModalidadesBaseCalculo.ObterPorCodigo(codigoModalidadeBaseCalculo);
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The ICMS rate goes to the plain taxed, reduction, every ST-related branch and the
    	/// deferral-with-reduction branch, and to the desonerated non-taxed classes. The fuel
    	/// branches, the plain Simples Nacional branch, the previously-collected branch and the
    	/// non-desonerated non-taxed classes do not take it.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarPercentualIcms(Decimal percentualIcms)
    	{
    		this._percentualIcms = percentualIcms;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Looks up the ST base modality by code. It is used by the reduction plus ST branches
    	/// (with and without deferral), the Simples Nacional reduction plus ST branch, the
    	/// taxed-with-ST branch and the two ST-only branches.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarModalidadeBaseCalculoSt(Int32 codigoModalidadeBaseCalculoSt)
    	{
    		this._modalidadeBaseCalculoSt = ModalidadesBaseCalculoST.ObterPorCodigo(codigoModalidadeBaseCalculoSt);
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The ST base percentage reaches the same six branches as the ST modality: reduction plus
    	/// ST, the same with deferral, Simples Nacional reduction plus ST, taxed-with-ST,
    	/// ISubstituicaoTributaria and its Simples Nacional counterpart.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarPercentualBaseCalculoSt(Decimal percentualBaseCalculoSt)
    	{
    		this._percentualBaseCalculoSt = percentualBaseCalculoSt;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The base percentage is read only where a base reduction exists. Those are the reduction
    	/// branch, the reduction plus ST branch with and without deferral, the Simples Nacional
    	/// reduction plus ST branch and the deferral-with-reduction branch.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarPercentualBaseCalculo(Decimal percentualBaseCalculo)
    	{
    		this._percentualBaseCalculo = percentualBaseCalculo;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The MVA percentage is passed to the six ST-bearing branches. In the reduction plus ST
    	/// constructors it sits between the ST base percentage and the internal rate. In the
    	/// taxed-with-ST constructors it comes right after the internal rate.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarPercentualMva(Decimal percentualMva)
    	{
    		this._percentualMva = percentualMva;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The internal rate goes to both variants of every ST-bearing branch. It goes only to the
    	/// interstate variant of the plain taxed, reduction, Simples Nacional,
    	/// deferral-with-reduction, previously-collected and non-taxed branches. For a local
    	/// situation without ST it is therefore dropped.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarPercentualInterno(Decimal percentualInterno)
    	{
    		this._percentualInterno = percentualInterno;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The deferral percentage is read by the reduction plus ST plus deferral branch, the
    	/// deferral-with-reduction branch and the fuel branch with deferred collection. Each of
    	/// these also takes _valorDiferido.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarPercentualDiferimento(Decimal percentualDiferimento)
    	{
    		this._percentualDiferimento = percentualDiferimento;
    			
    		return this;
    	}
    
    	public virtual PercentualDigitadoFactory SetarValorRetidoAnteriormente(Decimal valorRetidoAnteriormente)
    	{
    		this._valorRetidoAnteriormente = valorRetidoAnteriormente;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The Simples Nacional percentage goes to the Simples Nacional reduction plus ST branch,
    	/// the plain Simples Nacional branch and the Simples Nacional ST branch. In each of these
    	/// it travels alongside _valorCreditoSimplesNacional.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarPercentualSimplesNacional(Decimal percentualSimplesNacional)
    	{
    		this._percentualSimplesNacional = percentualSimplesNacional;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The ICMS base value is read by the plain taxed, reduction, reduction plus ST (with and
    	/// without deferral), Simples Nacional reduction plus ST, taxed-with-ST and
    	/// deferral-with-reduction branches. Those are the same branches that take _valorIcms.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarValorBaseCalculo(Decimal valorBaseCalculo)
    	{
    		this._valorBaseCalculo = valorBaseCalculo;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The ICMS value always follows _valorBaseCalculo directly in the argument lists of the
    	/// seven branches that take it.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarValorIcms(Decimal valorIcms)
    	{
    		this._valorIcms = valorIcms;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The base reduction percentage is passed to the same five branches that take
    	/// _percentualBaseCalculo. In the reduction plus ST lists it comes after the ST reduction.
    	/// In the deferral-with-reduction lists it comes after the deferred value.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarPercentualReducaoBaseCalculo(Decimal percentualReducaoBaseCalculo)
    	{
    		this._percentualReducaoBaseCalculo = percentualReducaoBaseCalculo;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The ST base value is read by the six ST-bearing branches. In the reduction plus ST lists
    	/// it precedes _valorSubstituicaoTributaria, and both come before the own ICMS base and
    	/// value.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarValorBaseCalculoSt(Decimal valorBaseCalculoSt)
    	{
    		this._valorBaseCalculoSt = valorBaseCalculoSt;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The ST base reduction is taken only by the reduction plus ST branches, with and without
    	/// deferral, and the Simples Nacional reduction plus ST branch. The taxed-with-ST and
    	/// ST-only classes do not receive it.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarPercentualReducaoBaseCalculoSt(Decimal percentualReducaoBaseCalculoSt)
    	{
    		this._percentualReducaoBaseCalculoSt = percentualReducaoBaseCalculoSt;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The Simples Nacional credit value is read by the same three branches as
    	/// _percentualSimplesNacional. Its position differs between them: after the ICMS value in
    	/// the reduction plus ST list, before the Simples Nacional rate in the plain list, and
    	/// after the ICMS rate in the ST list.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarValorCreditoSimplesNacional(Decimal valorCreditoSimplesNacional)
    	{
    		this._valorCreditoSimplesNacional = valorCreditoSimplesNacional;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The ST value goes to the six ST-bearing branches. The previously-collected branch does
    	/// not take it and uses _valorIcmsStRetido and _percentualSubstituicaoTributaria instead.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarValorSubstituicaoTributaria(Decimal valorSubstituicaoTributaria)
    	{
    		this._valorSubstituicaoTributaria = valorSubstituicaoTributaria;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The deferred value is read by the reduction plus ST plus deferral branch, the
    	/// deferral-with-reduction branch and the fuel deferred-collection branch. In the fuel
    	/// branch it follows _valorIcmsOperacao.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarValorDiferido(Decimal valorDiferido)
    	{
    		this._valorDiferido = valorDiferido;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The internal FCP rate is passed to the plain taxed, reduction, reduction plus ST (with
    	/// and without deferral), Simples Nacional reduction plus ST, taxed-with-ST and
    	/// deferral-with-reduction branches. Each of these also takes
    	/// _valorFundoCombatePobrezaInterno.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarPercentualFundoCombatePobrezaInterno(Decimal percentualFundoCombatePobrezaInterno)
    	{
    		this._percentualFundoCombatePobrezaInterno = percentualFundoCombatePobrezaInterno;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The ST internal FCP rate reaches the six ST-bearing branches and the
    	/// previously-collected branch. In the previously-collected branch it is the first value
    	/// after the benefit flag.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarPercentualFundoCombatePobrezaStInterno(Decimal percentualFundoCombatePobrezaStInterno)
    	{
    		this._percentualFundoCombatePobrezaStInterno = percentualFundoCombatePobrezaStInterno;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The retained ST base is read only by the previously-collected-by-ST branch, in both its
    	/// local and interstate forms.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarBaseCalculoStRetido(Decimal baseCalculoStRetido)
    	{
    		this._baseCalculoStRetido = baseCalculoStRetido;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The retained ST ICMS value is read only by the previously-collected-by-ST branch,
    	/// directly after _baseCalculoStRetido.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarValorIcmsStRetido(Decimal valorIcmsStRetido)
    	{
    		this._valorIcmsStRetido = valorIcmsStRetido;
    			
    		return this;
    	}
    
    	public virtual PercentualDigitadoFactory SetarValorIcmsRetido(Decimal valorIcmsRetido)
    	{
    		this._valorIcmsRetido = valorIcmsRetido;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Despite its name, this rate is read only by the previously-collected-by-ST branch. The
    	/// ST-bearing branches do not take it and use the ST base and value setters instead.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarPercentualSubstituicaoTributaria(Decimal percentualSubstituicaoTributaria)
    	{
    		this._percentualSubstituicaoTributaria = percentualSubstituicaoTributaria;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The internal FCP value goes to the same seven branches as
    	/// _percentualFundoCombatePobrezaInterno. In the reduction plus ST lists it is placed after
    	/// both FCP rates rather than next to its own rate.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarValorFundoCombatePobrezaInterno(Decimal valorFundoCombatePobrezaInterno)
    	{
    		this._valorFundoCombatePobrezaInterno = valorFundoCombatePobrezaInterno;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The ST internal FCP value is passed to the six ST-bearing branches. The
    	/// previously-collected branch takes only the matching rate, not this value.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarValorFundoCombatePobrezaStInterno(Decimal valorFundoCombatePobrezaStInterno)
    	{
    		this._valorFundoCombatePobrezaStInterno = valorFundoCombatePobrezaStInterno;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Read only by the previously-collected-by-ST branch, where it precedes
    	/// _percentualIcmsEfetivo.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarPercentualBaseCalculoIcmsEfetivo(Decimal percentualBaseCalculoIcmsEfetivo)
    	{
    		this._percentualBaseCalculoIcmsEfetivo = percentualBaseCalculoIcmsEfetivo;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Read only by the previously-collected-by-ST branch, as the last rate before either the
    	/// interstate pair of internal and FCP rates or the local substitute ICMS value.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarPercentualIcmsEfetivo(Decimal percentualIcmsEfetivo)
    	{
    		this._percentualIcmsEfetivo = percentualIcmsEfetivo;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Stores the reference as given, with no lookup. Criar switches the reduction, reduction
    	/// plus ST (with and without deferral), ISubstituicaoTributaria and INaoTributado blocks to
    	/// their desonerated classes when this is non-null with a non-zero Codigo. The
    	/// ISubstituicaoTributaria block also needs situation code 30, and the INaoTributado block
    	/// also needs ToCSTICMS to be non-null.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarMotivoDesoneracaoIcms(MotivoDesoneracaoICMS motivoDesoneracaoIcms)
    	{
    		this._motivoDesoneracaoIcms = motivoDesoneracaoIcms;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Used only by the reduction plus ST blocks, with and without deferral. In them a non-zero
    	/// Codigo here selects the desonerated class even if the ICMS reason is null or zero, and
    	/// both reasons are then passed on as they are.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarMotivoDesoneracaoIcmsSt(MotivoDesoneracaoICMS motivoDesoneracaoIcmsSt)
    	{
    		this._motivoDesoneracaoIcmsSt = motivoDesoneracaoIcmsSt;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The desonerated ICMS value is passed only to desonerated classes. Outside a desonerated
    	/// choice the value set here is dropped.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarValorIcmsDesonerado(Decimal valorIcmsDesonerado)
    	{
    		this._valorIcmsDesonerado = valorIcmsDesonerado;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The indicator goes only to desonerated constructors, where it follows the desonerated
    	/// values, or the internal and FCP rates in some interstate forms. The plain classes never
    	/// see it.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarIndicadorDesoneracao(Int32 indicadorDesoneracao)
    	{
    		this._indicadorDesoneracao = indicadorDesoneracao;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Reaches only the desonerated classes of the reduction plus ST blocks, with and without
    	/// deferral, directly after _valorIcmsDesonerado.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarValorIcmsDesoneradoSubstituicaoTributaria(Decimal valorIcmsDesoneradoSubstituicaoTributaria)
    	{
    		this._valorIcmsDesoneradoSubstituicaoTributaria = valorIcmsDesoneradoSubstituicaoTributaria;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The ST FCP base value is read by the six ST-bearing branches. In each of them it is the
    	/// last FCP value before either the interstate FCP rate, the desoneration data, the
    	/// deferral data or the UF code.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarValorBaseCalculoFundoCombatePobrezaStInterno(Decimal valorBaseCalculoFundoCombatePobrezaStInterno)
    	{
    		this._valorBaseCalculoFundoCombatePobrezaStInterno = valorBaseCalculoFundoCombatePobrezaStInterno;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Each of the sixteen blocks in Criar tests this flag to choose between its two
    	/// constructors. Example: with a plain taxed situation, true builds
    	/// PercentualTributadoInterestadualDigitado and false builds PercentualTributadoDigitado.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarInterestadual(Boolean interestadual)
    	{
    		this._interestadual = interestadual;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The FCP rate is handed only to interstate classes. It never goes to the four
    	/// fuel-related pairs, whose interstate and local constructors take identical arguments.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarPercentualFundoCombatePobreza(Decimal percentualFundoCombatePobreza)
    	{
    		this._percentualFundoCombatePobreza = percentualFundoCombatePobreza;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Read only by the local previously-collected-by-ST class. Its interstate counterpart
    	/// takes _percentualInterno and _percentualFundoCombatePobreza in that position instead.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarValorIcmsSubstituto(Decimal valorIcmsSubstituto)
    	{
    		this._valorIcmsSubstituto = valorIcmsSubstituto;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The ad rem rate goes to the fuel own-monophasic branch, the fuel branch with retention
    	/// responsibility and the fuel deferred-collection branch.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarPercentualAdRem(Decimal percentualAdRem)
    	{
    		this._percentualAdRem = percentualAdRem;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The ad rem value is read by the same three fuel branches as _percentualAdRem. In the
    	/// retention branch it follows the retained rate rather than its own rate.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarValorAdRem(Decimal valorAdRem)
    	{
    		this._valorAdRem = valorAdRem;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Read only by the fuel branch with retention responsibility, where it comes directly
    	/// after _percentualAdRem.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarPercentualAdRemRetido(Decimal percentualAdRemRetido)
    	{
    		this._percentualAdRemRetido = percentualAdRemRetido;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Read only by the fuel branch with retention responsibility, right after _valorAdRem.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarValorAdRemRetido(Decimal valorAdRemRetido)
    	{
    		this._valorAdRemRetido = valorAdRemRetido;
    			
    		return this;
    	}
    
    	public virtual PercentualDigitadoFactory SetarPercentualAdRemDiferido(Decimal percentualAdRemDiferido)
    	{
    		this._percentualAdRemDiferido = percentualAdRemDiferido;
    			
    		return this;
    	}
    
    	public virtual PercentualDigitadoFactory SetarValorAdRemDiferido(Decimal valorAdRemDiferido)
    	{
    		this._valorAdRemDiferido = valorAdRemDiferido;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Read only by the fuel branch charged previously, as its first value after the benefit
    	/// flag.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarPercentualAdRemRetidoAnteriormente(Decimal percentualAdRemRetidoAnteriormente)
    	{
    		this._percentualAdRemRetidoAnteriormente = percentualAdRemRetidoAnteriormente;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Read only by the fuel branch charged previously, between the previously retained rate
    	/// and quantity.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarValorAdRemRetidoAnteriormente(Decimal valorAdRemRetidoAnteriormente)
    	{
    		this._valorAdRemRetidoAnteriormente = valorAdRemRetidoAnteriormente;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The taxed quantity is passed to the fuel own-monophasic, retention and
    	/// deferred-collection branches. It is not passed to the previously-charged fuel branch,
    	/// which takes _quantidadeTributadaRetidaAnteriormente.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarQuantidadeTributada(Decimal quantidadeTributada)
    	{
    		this._quantidadeTributada = quantidadeTributada;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Read only by the fuel branch charged previously, just before the UF benefit code.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarQuantidadeTributadaRetidaAnteriormente(Decimal quantidadeTributadaRetidaAnteriormente)
    	{
    		this._quantidadeTributadaRetidaAnteriormente = quantidadeTributadaRetidaAnteriormente;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Read only by the fuel branch with retention responsibility, right after
    	/// _quantidadeTributada.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarQuantidadeTributadaRetida(Decimal quantidadeTributadaRetida)
    	{
    		this._quantidadeTributadaRetida = quantidadeTributadaRetida;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// The operation ICMS value is read only by the fuel deferred-collection branch, between
    	/// the deferral percentage and the deferred value.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarValorIcmsOperacao(Decimal valorIcmsOperacao)
    	{
    		this._valorIcmsOperacao = valorIcmsOperacao;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Stored as given, null included. Only the reduction plus ST plus deferral branch, which
    	/// takes it instead of the UF code, and the deferral-with-reduction branch, which takes it
    	/// before the UF code, receive it.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarCodigoBeneficioFiscal(String codigoBeneficioFiscal)
    	{
    		this._codigoBeneficioFiscal = codigoBeneficioFiscal;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Read only by the reduction plus ST plus deferral branch, where it opens the deferral
    	/// group of arguments ahead of the deferral percentage.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarTipoBaseCalculoDiferimento(TipoBaseCalculoDiferimento tipoBaseCalculoDiferimento)
    	{
    		this._tipoBaseCalculoDiferimento = tipoBaseCalculoDiferimento;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Read only by the reduction plus ST plus deferral branch, after the general benefit code.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarPercentualFundoCombatePobrezaDiferimento(Decimal percentualFundoCombatePobrezaDiferimento)
    	{
    		this._percentualFundoCombatePobrezaDiferimento = percentualFundoCombatePobrezaDiferimento;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Read only by the reduction plus ST plus deferral branch, directly after the deferral FCP
    	/// rate.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarValorFundoCombatePobrezaDiferimento(Decimal valorFundoCombatePobrezaDiferimento)
    	{
    		this._valorFundoCombatePobrezaDiferimento = valorFundoCombatePobrezaDiferimento;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Read only by the reduction plus ST plus deferral branch, where it is the final argument
    	/// of all four of its constructors.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarValorFundoCombatePobrezaEfetivo(Decimal valorFundoCombatePobrezaEfetivo)
    	{
    		this._valorFundoCombatePobrezaEfetivo = valorFundoCombatePobrezaEfetivo;
    			
    		return this;
    	}
    
    	/// <summary>
    	/// Stored as given. It ends the argument list of every constructor in Criar except the four
    	/// of the reduction plus ST plus deferral branch, which do not take it at all.
    	/// </summary>
    	public virtual PercentualDigitadoFactory SetarCodigoBeneficioFiscalUf(String codigoBeneficioFiscalUf)
    	{
    		this._codigoBeneficioFiscalUf = codigoBeneficioFiscalUf;
    			
    		return this;
    	}

        public virtual IPercentualDigitado Criar()
        {
            // Stays null, and is returned as null, when none of the sixteen lambdas below runs.
            IPercentualDigitado percentual = null;

            // Plain taxed case, with no reduction, ST or desoneration test. The interstate class
            // takes the same list as the local one plus the FCP rate and internal rate, inserted
            // after the internal FCP value. Any ST, reduction or deferral values set on the
            // factory are ignored here.
            this._situacaoTributaria.ToDo<ITributado>(cst =>
                percentual = this._interestadual
                    ? new PercentualTributadoInterestadualDigitado(	cst,
                                                                    this._origemMercadoria,
                                                                    this._operacaoFiscalReferencia,
                                                                    this._observacao,
                                                                    this._enviarCodigoBeneficioFiscal,
                                                                    this._valorBaseCalculo,
                                                                    this._valorIcms,
                                                                    this._modalidadeBaseCalculo,
                                                                    this._percentualIcms,
                                                                    this._percentualFundoCombatePobrezaInterno,
                                                                    this._valorFundoCombatePobrezaInterno,
                                                                    this._percentualFundoCombatePobreza,
                                                                    this._percentualInterno,
                                                                    this._codigoBeneficioFiscalUf)
                    : new PercentualTributadoDigitado(	cst,
                                                        this._origemMercadoria,
                                                        this._operacaoFiscalReferencia,
                                                        this._observacao,
                                                        this._enviarCodigoBeneficioFiscal,
                                                        this._valorBaseCalculo,
                                                        this._valorIcms,
                                                        this._modalidadeBaseCalculo,
                                                        this._percentualIcms,
                                                        this._percentualFundoCombatePobrezaInterno,
                                                        this._valorFundoCombatePobrezaInterno,
                                                        this._codigoBeneficioFiscalUf));

            // Own-monophasic fuel case. Both classes take identical arguments: situation,
            // operation before origin, observation, flag, ad rem rate and value, taxed quantity,
            // UF code. Neither the FCP rate nor the internal rate is passed, so interstate and
            // local differ only in the type built.
            this._situacaoTributaria.ToDo<ITributadoMonofasicaPropriaSobreCombustiveis>(cst =>
                percentual = this._interestadual
                    ? new PercentualTributadoMonofasicaPropriaSobreCombustiveisInterestadualDigitado(   cst,
                                                                                                        this._operacaoFiscalReferencia,
                                                                                                        this._origemMercadoria,
                                                                                                        this._observacao,
                                                                                                        this._enviarCodigoBeneficioFiscal,
                                                                                                        this._percentualAdRem,
                                                                                                        this._valorAdRem,
                                                                                                        this._quantidadeTributada,
                                                                                                        this._codigoBeneficioFiscalUf)
                    : new PercentualTributadoMonofasicaPropriaSobreCombustiveisDigitado(    cst,
                                                                                            this._operacaoFiscalReferencia,
                                                                                            this._origemMercadoria,
                                                                                            this._observacao,
                                                                                            this._enviarCodigoBeneficioFiscal,
                                                                                            this._percentualAdRem,
                                                                                            this._valorAdRem,
                                                                                            this._quantidadeTributada,
                                                                                            this._codigoBeneficioFiscalUf));
               
            // Base reduction case. It takes the desonerated path only on the ICMS reason; the ST
            // reason is not consulted here. Example: a reason with Codigo 0 builds the plain
            // reduction class, and that reason is not passed on.
            this._situacaoTributaria.ToDo<ITributadoComReducaoBaseCalculo>(cst =>
            {
                // Example: reason Codigo 7 with _interestadual true builds
                // PercentualTributadoComReducaoBaseCalculoDesoneradoIntestadualDigitado. A null
                // reason or Codigo 0 falls to the else branch. The null test comes first so that
                // Codigo is never read on a null reference.
                if (this._motivoDesoneracaoIcms != null && this._motivoDesoneracaoIcms.Codigo != 0)
                {
                    // The interstate desonerated class inserts the internal rate and FCP rate
                    // between the desonerated value and the indicator. The local class goes
                    // straight from the desonerated value to the indicator. Positional arguments
                    // mean these orders must match the constructors exactly.
                    percentual = this._interestadual
                        ? new PercentualTributadoComReducaoBaseCalculoDesoneradoIntestadualDigitado(cst,
                                                                                                    this._origemMercadoria,
                                                                                                    this._operacaoFiscalReferencia,
                                                                                                    this._observacao,
                                                                                                    this._enviarCodigoBeneficioFiscal,
                                                                                                    this._valorBaseCalculo,
                                                                                                    this._valorIcms,
                                                                                                    this._modalidadeBaseCalculo,
                                                                                                    this._percentualIcms,
                                                                                                    this._percentualBaseCalculo,
                                                                                                    this._percentualReducaoBaseCalculo,
                                                                                                    this._percentualFundoCombatePobrezaInterno,
                                                                                                    this._valorFundoCombatePobrezaInterno,
                                                                                                    this._motivoDesoneracaoIcms,
                                                                                                    this._valorIcmsDesonerado,
                                                                                                    this._percentualInterno,
                                                                                                    this._percentualFundoCombatePobreza,
                                                                                                    this._indicadorDesoneracao,
                                                                                                    this._codigoBeneficioFiscalUf)
                        : new PercentualTributadoComReducaoBaseCalculoDesoneradoDigitado(   cst,
                                                                                            this._origemMercadoria,
                                                                                            this._operacaoFiscalReferencia,
                                                                                            this._observacao,
                                                                                            this._enviarCodigoBeneficioFiscal,
                                                                                            this._valorBaseCalculo,
                                                                                            this._valorIcms,
                                                                                            this._modalidadeBaseCalculo,
                                                                                            this._percentualIcms,
                                                                                            this._percentualBaseCalculo,
                                                                                            this._percentualReducaoBaseCalculo,
                                                                                            this._percentualFundoCombatePobrezaInterno,
                                                                                            this._valorFundoCombatePobrezaInterno,
                                                                                            this._motivoDesoneracaoIcms,
                                                                                            this._valorIcmsDesonerado,
                                                                                            this._indicadorDesoneracao,
                                                                                            this._codigoBeneficioFiscalUf);
                }
                else
                {
                    // Plain reduction path. The interstate class appends the internal rate and FCP
                    // rate after the internal FCP value. The local class ends with that FCP value
                    // and the UF code.
                    percentual = this._interestadual
                        ? new PercentualTributadoComReducaoBaseCalculoInterestadualDigitado(cst,
                                                                                            this._origemMercadoria,
                                                                                            this._operacaoFiscalReferencia,
                                                                                            this._observacao,
                                                                                            this._enviarCodigoBeneficioFiscal,
                                                                                            this._valorBaseCalculo,
                                                                                            this._valorIcms,
                                                                                            this._modalidadeBaseCalculo,
                                                                                            this._percentualIcms,
                                                                                            this._percentualBaseCalculo,
                                                                                            this._percentualReducaoBaseCalculo,
                                                                                            this._percentualFundoCombatePobrezaInterno,
                                                                                            this._valorFundoCombatePobrezaInterno,
                                                                                            this._percentualInterno,
                                                                                            this._percentualFundoCombatePobreza,
                                                                                            this._codigoBeneficioFiscalUf)
                        : new PercentualTributadoComReducaoBaseCalculoDigitado( cst,
                                                                                this._origemMercadoria,
                                                                                this._operacaoFiscalReferencia,
                                                                                this._observacao,
                                                                                this._enviarCodigoBeneficioFiscal,
                                                                                this._valorBaseCalculo,
                                                                                this._valorIcms,
                                                                                this._modalidadeBaseCalculo,
                                                                                this._percentualIcms,
                                                                                this._percentualBaseCalculo,
                                                                                this._percentualReducaoBaseCalculo,
                                                                                this._percentualFundoCombatePobrezaInterno,
                                                                                this._valorFundoCombatePobrezaInterno,
                                                                                this._codigoBeneficioFiscalUf);
                }
            });
                
            // Base reduction combined with ST. Unlike the reduction-only block, either reason
            // being present with a non-zero Codigo leads to the desonerated classes, and both
            // reasons are passed whatever their state.
            this._situacaoTributaria.ToDo<ITributadoComReducaoBaseCalculoESubstituicaoTributaria>(cst =>
            {
                // Example: ICMS reason null and ST reason Codigo 5 makes the first clause false
                // and the second true, so the desonerated class is built with a null ICMS reason.
                // Both reasons null or zero leads to the else branch.
                if ((this._motivoDesoneracaoIcms != null && this._motivoDesoneracaoIcms.Codigo != 0) ||
                    (this._motivoDesoneracaoIcmsSt != null && this._motivoDesoneracaoIcmsSt.Codigo != 0))
                {
                    // The ST base and value come before the own base and value, and the ST
                    // reduction before the own reduction. The interstate desonerated class inserts
                    // the FCP rate after the ST FCP base value and before the two reasons, and its
                    // local twin omits it.
                    percentual = this._interestadual
                        ? new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaDesoneradoInterestadualDigitado(   cst,
                                                                                                                                this._origemMercadoria,
                                                                                                                                this._operacaoFiscalReferencia,
                                                                                                                                this._observacao,
                                                                                                                                this._enviarCodigoBeneficioFiscal,
                                                                                                                                this._valorBaseCalculoSt,
                                                                                                                                this._valorSubstituicaoTributaria,
                                                                                                                                this._valorBaseCalculo,
                                                                                                                                this._valorIcms,
                                                                                                                                this._modalidadeBaseCalculo,
                                                                                                                                this._modalidadeBaseCalculoSt,
                                                                                                                                this._percentualIcms,
                                                                                                                                this._percentualBaseCalculoSt,
                                                                                                                                this._percentualMva,
                                                                                                                                this._percentualInterno,
                                                                                                                                this._percentualBaseCalculo,
                                                                                                                                this._percentualReducaoBaseCalculoSt,
                                                                                                                                this._percentualReducaoBaseCalculo,
                                                                                                                                this._percentualFundoCombatePobrezaInterno,
                                                                                                                                this._percentualFundoCombatePobrezaStInterno,
                                                                                                                                this._valorFundoCombatePobrezaInterno,
                                                                                                                                this._valorFundoCombatePobrezaStInterno,
                                                                                                                                this._valorBaseCalculoFundoCombatePobrezaStInterno,
                                                                                                                                this._percentualFundoCombatePobreza,
                                                                                                                                this._motivoDesoneracaoIcms,
                                                                                                                                this._motivoDesoneracaoIcmsSt,
                                                                                                                                this._valorIcmsDesonerado,
                                                                                                                                this._valorIcmsDesoneradoSubstituicaoTributaria,
                                                                                                                                this._indicadorDesoneracao,
                                                                                                                                this._codigoBeneficioFiscalUf)
                        : new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaDesoneradoDigitado(cst,
                                                                                                                this._origemMercadoria,
                                                                                                                this._operacaoFiscalReferencia,
                                                                                                                this._observacao,
                                                                                                                this._enviarCodigoBeneficioFiscal,
                                                                                                                this._valorBaseCalculoSt,
                                                                                                                this._valorSubstituicaoTributaria,
                                                                                                                this._valorBaseCalculo,
                                                                                                                this._valorIcms,
                                                                                                                this._modalidadeBaseCalculo,
                                                                                                                this._modalidadeBaseCalculoSt,
                                                                                                                this._percentualIcms,
                                                                                                                this._percentualBaseCalculoSt,
                                                                                                                this._percentualMva,
                                                                                                                this._percentualInterno,
                                                                                                                this._percentualBaseCalculo,
                                                                                                                this._percentualReducaoBaseCalculoSt,
                                                                                                                this._percentualReducaoBaseCalculo,
                                                                                                                this._percentualFundoCombatePobrezaInterno,
                                                                                                                this._percentualFundoCombatePobrezaStInterno,
                                                                                                                this._valorFundoCombatePobrezaInterno,
                                                                                                                this._valorFundoCombatePobrezaStInterno,
                                                                                                                this._valorBaseCalculoFundoCombatePobrezaStInterno,
                                                                                                                this._motivoDesoneracaoIcms,
                                                                                                                this._motivoDesoneracaoIcmsSt,
                                                                                                                this._valorIcmsDesonerado,
                                                                                                                this._valorIcmsDesoneradoSubstituicaoTributaria,
                                                                                                                this._indicadorDesoneracao,
                                                                                                                this._codigoBeneficioFiscalUf);
                }
                else
                {
                    // Plain reduction plus ST path. Its argument order matches the desonerated
                    // lists up to the ST FCP base value. The interstate class then adds the FCP
                    // rate before the UF code.
                    percentual = this._interestadual
                        ? new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaInterestadualDigitado(    cst,
                                                                                                                        this._origemMercadoria,
                                                                                                                        this._operacaoFiscalReferencia,
                                                                                                                        this._observacao,
                                                                                                                        this._enviarCodigoBeneficioFiscal,
                                                                                                                        this._valorBaseCalculoSt,
                                                                                                                        this._valorSubstituicaoTributaria,
                                                                                                                        this._valorBaseCalculo, this._valorIcms,
                                                                                                                        this._modalidadeBaseCalculo,
                                                                                                                        this._modalidadeBaseCalculoSt,
                                                                                                                        this._percentualIcms,
                                                                                                                        this._percentualBaseCalculoSt, this._percentualMva,
                                                                                                                        this._percentualInterno,
                                                                                                                        this._percentualBaseCalculo,
                                                                                                                        this._percentualReducaoBaseCalculoSt,
                                                                                                                        this._percentualReducaoBaseCalculo,
                                                                                                                        this._percentualFundoCombatePobrezaInterno,
                                                                                                                        this._percentualFundoCombatePobrezaStInterno,
                                                                                                                        this._valorFundoCombatePobrezaInterno,
                                                                                                                        this._valorFundoCombatePobrezaStInterno,
                                                                                                                        this._valorBaseCalculoFundoCombatePobrezaStInterno,
                                                                                                                        this._percentualFundoCombatePobreza,
                                                                                                                        this._codigoBeneficioFiscalUf)
                        : new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaDigitado( cst,
                                                                                                        this._origemMercadoria,
                                                                                                        this._operacaoFiscalReferencia,
                                                                                                        this._observacao,
                                                                                                        this._enviarCodigoBeneficioFiscal,
                                                                                                        this._valorBaseCalculoSt,
                                                                                                        this._valorSubstituicaoTributaria,
                                                                                                        this._valorBaseCalculo, this._valorIcms,
                                                                                                        this._modalidadeBaseCalculo,
                                                                                                        this._modalidadeBaseCalculoSt,
                                                                                                        this._percentualIcms,
                                                                                                        this._percentualBaseCalculoSt,
                                                                                                        this._percentualMva,
                                                                                                        this._percentualInterno,
                                                                                                        this._percentualBaseCalculo,
                                                                                                        this._percentualReducaoBaseCalculoSt,
                                                                                                        this._percentualReducaoBaseCalculo,
                                                                                                        this._percentualFundoCombatePobrezaInterno,
                                                                                                        this._percentualFundoCombatePobrezaStInterno,
                                                                                                        this._valorFundoCombatePobrezaInterno,
                                                                                                        this._valorFundoCombatePobrezaStInterno,
                                                                                                        this._valorBaseCalculoFundoCombatePobrezaStInterno,
                                                                                                        this._codigoBeneficioFiscalUf);
                }
            });
                
            // Base reduction with ST and deferral. The desonerated test is the same as in the
            // reduction plus ST block. Every class here appends the deferral group after the ST
            // data: type, percentage, deferred value, general benefit code, deferral FCP rate and
            // value, and effective FCP value. No UF code is passed.
            this._situacaoTributaria.ToDo<ITributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimento>(cst =>
            {
                // Same two-reason test as the reduction plus ST block. Example: ICMS reason Codigo
                // 3 and ST reason null selects the desonerated deferral class.
                if ((this._motivoDesoneracaoIcms != null && this._motivoDesoneracaoIcms.Codigo != 0) ||
                    (this._motivoDesoneracaoIcmsSt != null && this._motivoDesoneracaoIcmsSt.Codigo != 0))
                {
                    // Desonerated deferral classes. The interstate one places the FCP rate after
                    // the ST FCP base value and before the reasons. Both end with the seven
                    // deferral arguments, the last being the effective FCP value.
                    percentual = this._interestadual
                        ? new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaDesoneradoEDiferimentoInterestadualDigitado(   cst,
                                                                                                                                            this._origemMercadoria,
                                                                                                                                            this._operacaoFiscalReferencia,
                                                                                                                                            this._observacao,
                                                                                                                                            this._enviarCodigoBeneficioFiscal,
                                                                                                                                            this._valorBaseCalculoSt,
                                                                                                                                            this._valorSubstituicaoTributaria,
                                                                                                                                            this._valorBaseCalculo,
                                                                                                                                            this._valorIcms,
                                                                                                                                            this._modalidadeBaseCalculo,
                                                                                                                                            this._modalidadeBaseCalculoSt,
                                                                                                                                            this._percentualIcms,
                                                                                                                                            this._percentualBaseCalculoSt,
                                                                                                                                            this._percentualMva,
                                                                                                                                            this._percentualInterno,
                                                                                                                                            this._percentualBaseCalculo,
                                                                                                                                            this._percentualReducaoBaseCalculoSt,
                                                                                                                                            this._percentualReducaoBaseCalculo,
                                                                                                                                            this._percentualFundoCombatePobrezaInterno,
                                                                                                                                            this._percentualFundoCombatePobrezaStInterno,
                                                                                                                                            this._valorFundoCombatePobrezaInterno,
                                                                                                                                            this._valorFundoCombatePobrezaStInterno,
                                                                                                                                            this._valorBaseCalculoFundoCombatePobrezaStInterno,
                                                                                                                                            this._percentualFundoCombatePobreza,
                                                                                                                                            this._motivoDesoneracaoIcms,
                                                                                                                                            this._motivoDesoneracaoIcmsSt,
                                                                                                                                            this._valorIcmsDesonerado,
                                                                                                                                            this._valorIcmsDesoneradoSubstituicaoTributaria,
                                                                                                                                            this._indicadorDesoneracao,
                                                                                                                                            this._tipoBaseCalculoDiferimento,
                                                                                                                                            this._percentualDiferimento,
                                                                                                                                            this._valorDiferido,
                                                                                                                                            this._codigoBeneficioFiscal,
                                                                                                                                            this._percentualFundoCombatePobrezaDiferimento,
                                                                                                                                            this._valorFundoCombatePobrezaDiferimento,
                                                                                                                                            this._valorFundoCombatePobrezaEfetivo)
                        : new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaDesoneradoEDiferimentoDigitado(   cst,
                                                                                                                                this._origemMercadoria,
                                                                                                                                this._operacaoFiscalReferencia,
                                                                                                                                this._observacao,
                                                                                                                                this._enviarCodigoBeneficioFiscal,
                                                                                                                                this._valorBaseCalculoSt,
                                                                                                                                this._valorSubstituicaoTributaria,
                                                                                                                                this._valorBaseCalculo,
                                                                                                                                this._valorIcms,
                                                                                                                                this._modalidadeBaseCalculo,
                                                                                                                                this._modalidadeBaseCalculoSt,
                                                                                                                                this._percentualIcms,
                                                                                                                                this._percentualBaseCalculoSt,
                                                                                                                                this._percentualMva,
                                                                                                                                this._percentualInterno,
                                                                                                                                this._percentualBaseCalculo,
                                                                                                                                this._percentualReducaoBaseCalculoSt,
                                                                                                                                this._percentualReducaoBaseCalculo,
                                                                                                                                this._percentualFundoCombatePobrezaInterno,
                                                                                                                                this._percentualFundoCombatePobrezaStInterno,
                                                                                                                                this._valorFundoCombatePobrezaInterno,
                                                                                                                                this._valorFundoCombatePobrezaStInterno,
                                                                                                                                this._valorBaseCalculoFundoCombatePobrezaStInterno,
                                                                                                                                this._motivoDesoneracaoIcms,
                                                                                                                                this._motivoDesoneracaoIcmsSt,
                                                                                                                                this._valorIcmsDesonerado,
                                                                                                                                this._valorIcmsDesoneradoSubstituicaoTributaria,
                                                                                                                                this._indicadorDesoneracao,
                                                                                                                                this._tipoBaseCalculoDiferimento,
                                                                                                                                this._percentualDiferimento,
                                                                                                                                this._valorDiferido,
                                                                                                                                this._codigoBeneficioFiscal,
                                                                                                                                this._percentualFundoCombatePobrezaDiferimento,
                                                                                                                                this._valorFundoCombatePobrezaDiferimento,
                                                                                                                                this._valorFundoCombatePobrezaEfetivo);
                }
                else
                {
                    // Plain deferral classes. The interstate form adds the FCP rate after the ST
                    // FCP base value, and both then go straight to the deferral group without any
                    // desoneration data.
                    percentual = this._interestadual
                        ? new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoInterestadualDigitado( cst,
                                                                                                                                this._origemMercadoria,
                                                                                                                                this._operacaoFiscalReferencia,
                                                                                                                                this._observacao,
                                                                                                                                this._enviarCodigoBeneficioFiscal,
                                                                                                                                this._valorBaseCalculoSt,
                                                                                                                                this._valorSubstituicaoTributaria,
                                                                                                                                this._valorBaseCalculo, this._valorIcms,
                                                                                                                                this._modalidadeBaseCalculo,
                                                                                                                                this._modalidadeBaseCalculoSt,
                                                                                                                                this._percentualIcms,
                                                                                                                                this._percentualBaseCalculoSt, this._percentualMva,
                                                                                                                                this._percentualInterno,
                                                                                                                                this._percentualBaseCalculo,
                                                                                                                                this._percentualReducaoBaseCalculoSt,
                                                                                                                                this._percentualReducaoBaseCalculo,
                                                                                                                                this._percentualFundoCombatePobrezaInterno,
                                                                                                                                this._percentualFundoCombatePobrezaStInterno,
                                                                                                                                this._valorFundoCombatePobrezaInterno,
                                                                                                                                this._valorFundoCombatePobrezaStInterno,
                                                                                                                                this._valorBaseCalculoFundoCombatePobrezaStInterno,
                                                                                                                                this._percentualFundoCombatePobreza,
                                                                                                                                this._tipoBaseCalculoDiferimento,
                                                                                                                                this._percentualDiferimento,
                                                                                                                                this._valorDiferido,
                                                                                                                                this._codigoBeneficioFiscal,
                                                                                                                                this._percentualFundoCombatePobrezaDiferimento,
                                                                                                                                this._valorFundoCombatePobrezaDiferimento,
                                                                                                                                this._valorFundoCombatePobrezaEfetivo)
                        : new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoDigitado(  cst,
                                                                                                                    this._origemMercadoria,
                                                                                                                    this._operacaoFiscalReferencia,
                                                                                                                    this._observacao,
                                                                                                                    this._enviarCodigoBeneficioFiscal,
                                                                                                                    this._valorBaseCalculoSt,
                                                                                                                    this._valorSubstituicaoTributaria,
                                                                                                                    this._valorBaseCalculo,
                                                                                                                    this._valorIcms,
                                                                                                                    this._modalidadeBaseCalculo,
                                                                                                                    this._modalidadeBaseCalculoSt,
                                                                                                                    this._percentualIcms,
                                                                                                                    this._percentualBaseCalculoSt,
                                                                                                                    this._percentualMva,
                                                                                                                    this._percentualInterno,
                                                                                                                    this._percentualBaseCalculo,
                                                                                                                    this._percentualReducaoBaseCalculoSt,
                                                                                                                    this._percentualReducaoBaseCalculo,
                                                                                                                    this._percentualFundoCombatePobrezaInterno,
                                                                                                                    this._percentualFundoCombatePobrezaStInterno,
                                                                                                                    this._valorFundoCombatePobrezaInterno,
                                                                                                                    this._valorFundoCombatePobrezaStInterno,
                                                                                                                    this._valorBaseCalculoFundoCombatePobrezaStInterno,
                                                                                                                    this._tipoBaseCalculoDiferimento,
                                                                                                                    this._percentualDiferimento,
                                                                                                                    this._valorDiferido,
                                                                                                                    this._codigoBeneficioFiscal,
                                                                                                                    this._percentualFundoCombatePobrezaDiferimento,
                                                                                                                    this._valorFundoCombatePobrezaDiferimento,
                                                                                                                    this._valorFundoCombatePobrezaEfetivo);
                }
            });
                                                                                                
           // Simples Nacional with reduction and ST, with no desoneration test. The credit value
           // follows the own ICMS value and the Simples Nacional rate follows the own reduction.
           // The interstate class adds the FCP rate before the UF code.
           this._situacaoTributaria.ToDo<ITributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional>(cst =>
                percentual = this._interestadual
                    ? new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalInterestadualDigitado(	cst,
                                                                                                                                this._origemMercadoria,
                                                                                                                                this._operacaoFiscalReferencia,
                                                                                                                                this._observacao,
                                                                                                                                this._enviarCodigoBeneficioFiscal,
                                                                                                                                this._valorBaseCalculoSt,
                                                                                                                                this._valorSubstituicaoTributaria,
                                                                                                                                this._valorBaseCalculo, this._valorIcms,
                                                                                                                                this._valorCreditoSimplesNacional,
                                                                                                                                this._modalidadeBaseCalculo,
                                                                                                                                this._modalidadeBaseCalculoSt,
                                                                                                                                this._percentualIcms,
                                                                                                                                this._percentualBaseCalculoSt, this._percentualMva,
                                                                                                                                this._percentualInterno,
																			                                                    this._percentualBaseCalculo,
                                                                                                                                this._percentualReducaoBaseCalculoSt,
                                                                                                                                this._percentualReducaoBaseCalculo,
                                                                                                                                this._percentualSimplesNacional,
                                                                                                                                this._percentualFundoCombatePobrezaInterno,
                                                                                                                                this._percentualFundoCombatePobrezaStInterno,
                                                                                                                                this._valorFundoCombatePobrezaInterno,
                                                                                                                                this._valorFundoCombatePobrezaStInterno,
                                                                                                                                this._valorBaseCalculoFundoCombatePobrezaStInterno,
                                                                                                                                this._percentualFundoCombatePobreza,
                                                                                                                                this._codigoBeneficioFiscalUf)
                    : new PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalDigitado(   cst,
                                                                                                                    this._origemMercadoria,
                                                                                                                    this._operacaoFiscalReferencia,
                                                                                                                    this._observacao,
                                                                                                                    this._enviarCodigoBeneficioFiscal,
                                                                                                                    this._valorBaseCalculoSt,
                                                                                                                    this._valorSubstituicaoTributaria,
                                                                                                                    this._valorBaseCalculo, this._valorIcms,
                                                                                                                    this._valorCreditoSimplesNacional,
                                                                                                                    this._modalidadeBaseCalculo,
                                                                                                                    this._modalidadeBaseCalculoSt,
                                                                                                                    this._percentualIcms,
                                                                                                                    this._percentualBaseCalculoSt, this._percentualMva,
                                                                                                                    this._percentualInterno,
																	                                                this._percentualBaseCalculo,
                                                                                                                    this._percentualReducaoBaseCalculoSt,
                                                                                                                    this._percentualReducaoBaseCalculo,
                                                                                                                    this._percentualSimplesNacional,
                                                                                                                    this._percentualFundoCombatePobrezaInterno,
                                                                                                                    this._percentualFundoCombatePobrezaStInterno,
                                                                                                                    this._valorFundoCombatePobrezaInterno,
                                                                                                                    this._valorFundoCombatePobrezaStInterno,
                                                                                                                    this._valorBaseCalculoFundoCombatePobrezaStInterno,
                                                                                                                    this._codigoBeneficioFiscalUf));

           // Taxed with ST, without reduction or desoneration. The argument order differs from the
           // reduction plus ST lists: own base and value first, then ST base and value, internal
           // rate, MVA, ST base percentage, ST modality, ICMS rate and own modality. Reduction
           // values set on the factory are ignored.
           this._situacaoTributaria.ToDo<ITributadoComSubstituicaoTributaria>(cst =>
                    percentual = this._interestadual
                        ? new PercentualTributadoComSubstituicaoTributariaInterestadualDigitado(cst,
                                                                                                this._origemMercadoria,
                                                                                                this._operacaoFiscalReferencia,
                                                                                                this._observacao,
                                                                                                this._enviarCodigoBeneficioFiscal,
                                                                                                this._valorBaseCalculo,
                                                                                                this._valorIcms,
                                                                                                this._valorBaseCalculoSt,
                                                                                                this._valorSubstituicaoTributaria,
                                                                                                this._percentualInterno,
                                                                                                this._percentualMva,
                                                                                                this._percentualBaseCalculoSt,
                                                                                                this._modalidadeBaseCalculoSt,
                                                                                                this._percentualIcms,
                                                                                                this._modalidadeBaseCalculo,
                                                                                                this._percentualFundoCombatePobrezaInterno,
                                                                                                this._percentualFundoCombatePobrezaStInterno,
                                                                                                this._valorFundoCombatePobrezaInterno,
                                                                                                this._valorFundoCombatePobrezaStInterno,
                                                                                                this._valorBaseCalculoFundoCombatePobrezaStInterno,
                                                                                                this._percentualFundoCombatePobreza,
                                                                                                this._codigoBeneficioFiscalUf)
                        : new PercentualTributadoComSubstituicaoTributariaDigitado(cst,
                                                                                    this._origemMercadoria,
                                                                                    this._operacaoFiscalReferencia,
                                                                                    this._observacao,
                                                                                    this._enviarCodigoBeneficioFiscal,
                                                                                    this._valorBaseCalculo,
                                                                                    this._valorIcms,
                                                                                    this._valorBaseCalculoSt,
                                                                                    this._valorSubstituicaoTributaria,
                                                                                    this._percentualInterno,
                                                                                    this._percentualMva,
                                                                                    this._percentualBaseCalculoSt,
                                                                                    this._modalidadeBaseCalculoSt,
                                                                                    this._percentualIcms,
                                                                                    this._modalidadeBaseCalculo,
                                                                                    this._percentualFundoCombatePobrezaInterno,
                                                                                    this._percentualFundoCombatePobrezaStInterno,
                                                                                    this._valorFundoCombatePobrezaInterno,
                                                                                    this._valorFundoCombatePobrezaStInterno,
                                                                                    this._valorBaseCalculoFundoCombatePobrezaStInterno,
                                                                                    this._codigoBeneficioFiscalUf));

            // Fuel with retention responsibility. Rates come before values: own rate, retained
            // rate, own value, retained value, then own quantity and retained quantity. Both
            // classes take the same list, and the operation precedes the origin.
            this._situacaoTributaria.ToDo<ITributadoMonofasicaPropriaComResponsabilidadePelaRetencaoCombustiveis>(cst =>
                    percentual = this._interestadual
                        ? new PercentualTributadoMonofasicaPropriaComResponsabilidadePelaRetencaoCombustiveisInterestadualDigitado(cst,
                                                                                                                                    this._operacaoFiscalReferencia,
                                                                                                                                    this._origemMercadoria,
                                                                                                                                    this._observacao,
                                                                                                                                    this._enviarCodigoBeneficioFiscal,
                                                                                                                                    this._percentualAdRem,
                                                                                                                                    this._percentualAdRemRetido,
                                                                                                                                    this._valorAdRem,
                                                                                                                                    this._valorAdRemRetido,
                                                                                                                                    this._quantidadeTributada,
                                                                                                                                    this._quantidadeTributadaRetida,
                                                                                                                                    this._codigoBeneficioFiscalUf)
                        : new PercentualTributadoMonofasicaPropriaComResponsabilidadePelaRetencaoCombustiveisDigitado(cst,
                                                                                                                        this._operacaoFiscalReferencia,
                                                                                                                        this._origemMercadoria,
                                                                                                                        this._observacao,
                                                                                                                        this._enviarCodigoBeneficioFiscal,
                                                                                                                        this._percentualAdRem,
                                                                                                                        this._percentualAdRemRetido,
                                                                                                                        this._valorAdRem,
                                                                                                                        this._valorAdRemRetido,
                                                                                                                        this._quantidadeTributada,
                                                                                                                        this._quantidadeTributadaRetida,
                                                                                                                        this._codigoBeneficioFiscalUf));

            // Plain Simples Nacional. The local class takes only the credit value and the Simples
            // Nacional rate beyond the common fields. The interstate class adds the internal rate
            // and FCP rate, and no ICMS rate or base values are passed to either.
            this._situacaoTributaria.ToDo<ITributadoSimplesNacional>(cst =>
                    percentual = this._interestadual
                        ? new PercentualTributadoSimplesNacionalInterestadualDigitado(  cst,
                                                                                        this._origemMercadoria,
                                                                                        this._operacaoFiscalReferencia,
                                                                                        this._observacao,
                                                                                        this._enviarCodigoBeneficioFiscal,
                                                                                        this._valorCreditoSimplesNacional,
                                                                                        this._percentualSimplesNacional,
                                                                                        this._percentualInterno,
                                                                                        this._percentualFundoCombatePobreza,
                                                                                        this._codigoBeneficioFiscalUf)
                        : new PercentualTributadoSimplesNacionalDigitado(   cst,
                                                                            this._origemMercadoria,
                                                                            this._operacaoFiscalReferencia,
                                                                            this._observacao,
                                                                            this._enviarCodigoBeneficioFiscal,
                                                                            this._valorCreditoSimplesNacional,
                                                                            this._percentualSimplesNacional,
                                                                            this._codigoBeneficioFiscalUf));

            // ST-only case. Each constructor receives cst cast back to ISituacaoTributaria; an
            // explicit interface cast throws InvalidCastException if the object does not implement
            // that interface. The ST reason is never consulted here.
            this._situacaoTributaria.ToDo<ISubstituicaoTributaria>(cst =>
            {
                // Desonerated only when the ICMS reason is non-null with a non-zero Codigo and the
                // stored situation's own Codigo is 30. Example: reason Codigo 9 with situation
                // Codigo 60 builds the plain ST class, and the reason and desonerated value are
                // dropped.
                if (this._motivoDesoneracaoIcms != null && this._motivoDesoneracaoIcms.Codigo != 0 && this._situacaoTributaria.Codigo == 30)
                {
                    // Desonerated ST classes. The ICMS rate sits between the ST FCP value and the
                    // ST FCP base value. The interstate form adds the FCP rate between the
                    // desonerated value and the indicator.
                    percentual = this._interestadual
                        ? new PercentualSubstituicaoTributariaDesoneradoInterestadualDigitado( (ISituacaoTributaria)cst,
                                                                                                this._origemMercadoria,
                                                                                                this._operacaoFiscalReferencia,
                                                                                                this._observacao,
                                                                                                this._enviarCodigoBeneficioFiscal,
                                                                                                this._modalidadeBaseCalculoSt,
                                                                                                this._percentualBaseCalculoSt,
                                                                                                this._percentualMva,
                                                                                                this._percentualInterno,
                                                                                                this._valorBaseCalculoSt,
                                                                                                this._valorSubstituicaoTributaria,
                                                                                                this._percentualFundoCombatePobrezaStInterno,
                                                                                                this._valorFundoCombatePobrezaStInterno,
                                                                                                this._percentualIcms,
                                                                                                this._valorBaseCalculoFundoCombatePobrezaStInterno,
                                                                                                this._motivoDesoneracaoIcms,
                                                                                                this._valorIcmsDesonerado,
                                                                                                this._percentualFundoCombatePobreza,
                                                                                                this._indicadorDesoneracao,
                                                                                                this._codigoBeneficioFiscalUf)
                        : new PercentualSubstituicaoTributariaDesoneradoDigitado(   (ISituacaoTributaria)cst,
                                                                                    this._origemMercadoria,
                                                                                    this._operacaoFiscalReferencia,
                                                                                    this._observacao,
                                                                                    this._enviarCodigoBeneficioFiscal,
                                                                                    this._modalidadeBaseCalculoSt,
                                                                                    this._percentualBaseCalculoSt,
                                                                                    this._percentualMva,
                                                                                    this._percentualInterno,
                                                                                    this._valorBaseCalculoSt,
                                                                                    this._valorSubstituicaoTributaria,
                                                                                    this._percentualFundoCombatePobrezaStInterno,
                                                                                    this._valorFundoCombatePobrezaStInterno,
                                                                                    this._percentualIcms,
                                                                                    this._valorBaseCalculoFundoCombatePobrezaStInterno,
                                                                                    this._motivoDesoneracaoIcms,
                                                                                    this._valorIcmsDesonerado,
                                                                                    this._indicadorDesoneracao,
                                                                                    this._codigoBeneficioFiscalUf);
                }
                else
                {
                    // Plain ST classes, with the same order as the desonerated ones up to the ST
                    // FCP base value. The interstate form then adds the FCP rate before the UF
                    // code.
                    percentual = this._interestadual
                        ? new PercentualSubstituicaoTributariaInterestadualDigitado((ISituacaoTributaria)cst,
                                                                                    this._origemMercadoria,
                                                                                    this._operacaoFiscalReferencia,
                                                                                    this._observacao,
                                                                                    this._enviarCodigoBeneficioFiscal,
                                                                                    this._modalidadeBaseCalculoSt,
                                                                                    this._percentualBaseCalculoSt,
                                                                                    this._percentualMva,
                                                                                    this._percentualInterno,
                                                                                    this._valorBaseCalculoSt,
                                                                                    this._valorSubstituicaoTributaria,
                                                                                    this._percentualFundoCombatePobrezaStInterno,
                                                                                    this._valorFundoCombatePobrezaStInterno,
                                                                                    this._percentualIcms,
                                                                                    this._valorBaseCalculoFundoCombatePobrezaStInterno,
                                                                                    this._percentualFundoCombatePobreza,
                                                                                    this._codigoBeneficioFiscalUf)
                        : new PercentualSubstituicaoTributariaDigitado( (ISituacaoTributaria)cst,
                                                                        this._origemMercadoria,
                                                                        this._operacaoFiscalReferencia,
                                                                        this._observacao,
                                                                        this._enviarCodigoBeneficioFiscal,
                                                                        this._modalidadeBaseCalculoSt,
                                                                        this._percentualBaseCalculoSt,
                                                                        this._percentualMva,
                                                                        this._percentualInterno,
                                                                        this._valorBaseCalculoSt,
                                                                        this._valorSubstituicaoTributaria,
                                                                        this._percentualFundoCombatePobrezaStInterno,
                                                                        this._valorFundoCombatePobrezaStInterno,
                                                                        this._percentualIcms,
                                                                        this._valorBaseCalculoFundoCombatePobrezaStInterno,
                                                                        this._codigoBeneficioFiscalUf);
                }
            });

            // Simples Nacional with ST, passing cst without a cast. The Simples Nacional rate
            // precedes the ICMS rate and the credit value follows it. The interstate class adds
            // the FCP rate after the ST FCP base value.
            this._situacaoTributaria.ToDo<ISubstituicaoTributariaSimplesNacional>(cst =>
                    percentual = this._interestadual
                        ? new PercentualSubstituicaoTributariaSimplesNacionalInterestadualDigitado(cst,
                                                                                                    this._origemMercadoria,
                                                                                                    this._operacaoFiscalReferencia,
                                                                                                    this._observacao,
                                                                                                    this._enviarCodigoBeneficioFiscal,
                                                                                                    this._valorBaseCalculoSt,
                                                                                                    this._valorSubstituicaoTributaria,
                                                                                                    this._modalidadeBaseCalculoSt,
                                                                                                    this._percentualBaseCalculoSt,
                                                                                                    this._percentualMva,
                                                                                                    this._percentualInterno,
                                                                                                    this._percentualSimplesNacional,
                                                                                                    this._percentualIcms,
                                                                                                    this._valorCreditoSimplesNacional,
                                                                                                    this._percentualFundoCombatePobrezaStInterno,
                                                                                                    this._valorFundoCombatePobrezaStInterno,
                                                                                                    this._valorBaseCalculoFundoCombatePobrezaStInterno,
                                                                                                    this._percentualFundoCombatePobreza,
                                                                                                    this._codigoBeneficioFiscalUf)
                        : new PercentualSubstituicaoTributariaSimplesNacionalDigitado(  cst,
                                                                                        this._origemMercadoria,
                                                                                        this._operacaoFiscalReferencia,
                                                                                        this._observacao,
                                                                                        this._enviarCodigoBeneficioFiscal,
                                                                                        this._valorBaseCalculoSt,
                                                                                        this._valorSubstituicaoTributaria,
                                                                                        this._modalidadeBaseCalculoSt,
                                                                                        this._percentualBaseCalculoSt,
                                                                                        this._percentualMva,
                                                                                        this._percentualInterno,
                                                                                        this._percentualSimplesNacional,
                                                                                        this._percentualIcms,
                                                                                        this._valorCreditoSimplesNacional,
                                                                                        this._percentualFundoCombatePobrezaStInterno,
                                                                                        this._valorFundoCombatePobrezaStInterno,
                                                                                        this._valorBaseCalculoFundoCombatePobrezaStInterno,
                                                                                        this._codigoBeneficioFiscalUf));

            // Deferral with base reduction, with no desoneration test. The deferral percentage and
            // deferred value sit between the base percentage and the base reduction. This is the
            // only branch that passes both the general and the UF benefit codes, in that order.
            this._situacaoTributaria.ToDo<ITributadoComDiferimentoEReducaoBaseCalculo>(cst =>
                    percentual = this._interestadual
                        ? new PercentualTributadoComDiferimentoEReducaoBaseCalculoInterestadualDigitado(cst,
                                                                                                        this._origemMercadoria,
                                                                                                        this._operacaoFiscalReferencia,
                                                                                                        this._observacao,
                                                                                                        this._enviarCodigoBeneficioFiscal,
                                                                                                        this._valorBaseCalculo,
                                                                                                        this._valorIcms,
                                                                                                        this._modalidadeBaseCalculo,
                                                                                                        this._percentualIcms,
                                                                                                        this._percentualBaseCalculo,
                                                                                                        this._percentualDiferimento,
                                                                                                        this._valorDiferido,
                                                                                                        this._percentualReducaoBaseCalculo,
                                                                                                        this._percentualFundoCombatePobrezaInterno,
                                                                                                        this._valorFundoCombatePobrezaInterno,
                                                                                                        this._percentualInterno,
                                                                                                        this._percentualFundoCombatePobreza,
                                                                                                        this._codigoBeneficioFiscal,
                                                                                                        this._codigoBeneficioFiscalUf)
                        : new PercentualTributadoComDiferimentoEReducaoBaseCalculoDigitado( cst,
                                                                                            this._origemMercadoria,
                                                                                            this._operacaoFiscalReferencia,
                                                                                            this._observacao,
                                                                                            this._enviarCodigoBeneficioFiscal,
                                                                                            this._valorBaseCalculo,
                                                                                            this._valorIcms,
                                                                                            this._modalidadeBaseCalculo,
                                                                                            this._percentualIcms,
                                                                                            this._percentualBaseCalculo,
                                                                                            this._percentualDiferimento,
                                                                                            this._valorDiferido,
                                                                                            this._percentualReducaoBaseCalculo,
                                                                                            this._percentualFundoCombatePobrezaInterno,
                                                                                            this._valorFundoCombatePobrezaInterno,
                                                                                            this._codigoBeneficioFiscal,
                                                                                            this._codigoBeneficioFiscalUf));

            // Fuel with deferred collection. Both classes take the ad rem rate, value and
            // quantity, then the deferral percentage, operation ICMS value and deferred value. The
            // list is identical for both, with the operation before the origin.
            this._situacaoTributaria.ToDo<ITributadoMonofasicaSobreCombustiveisRecolhimentoDiferido>(cst =>
                    percentual = this._interestadual
                        ? new PercentualTributadoMonofasicaSobreCombustiveisRecolhimentoDiferidoInterestadualDigitado(  cst,
                                                                                                                        this._operacaoFiscalReferencia,
                                                                                                                        this._origemMercadoria,
                                                                                                                        this._observacao,
                                                                                                                        this._enviarCodigoBeneficioFiscal,
                                                                                                                        this._percentualAdRem,
                                                                                                                        this._valorAdRem,
                                                                                                                        this._quantidadeTributada,
                                                                                                                        this._percentualDiferimento,
                                                                                                                        this._valorIcmsOperacao,
                                                                                                                        this._valorDiferido,
                                                                                                                        this._codigoBeneficioFiscalUf)
                        : new PercentualTributadoMonofasicaSobreCombustiveisRecolhimentoDiferidoDigitado(   cst,
                                                                                                            this._operacaoFiscalReferencia,
                                                                                                            this._origemMercadoria,
                                                                                                            this._observacao,
                                                                                                            this._enviarCodigoBeneficioFiscal,
                                                                                                            this._percentualAdRem,
                                                                                                            this._valorAdRem,
                                                                                                            this._quantidadeTributada,
                                                                                                            this._percentualDiferimento,
                                                                                                            this._valorIcmsOperacao,
                                                                                                            this._valorDiferido,
                                                                                                            this._codigoBeneficioFiscalUf));

            // ICMS previously collected by ST. From the ST data it uses only the ST internal FCP
            // rate, plus its own retained base, retained ICMS, ST rate and the effective base and
            // rate. The last slots differ: interstate takes the internal and FCP rates, while
            // local takes the substitute ICMS value.
            this._situacaoTributaria.ToDo<IICMSCobradoAnteriormentePorSubstituicaoTributaria>(cst =>
                    percentual = this._interestadual
                        ? new PercentualCobradoAnteriormentePorSubstituicaoTributariaInterestadualDigitado( cst,
                                                                                                            this._operacaoFiscalReferencia,
                                                                                                            this._origemMercadoria,
                                                                                                            this._observacao,
                                                                                                            this._enviarCodigoBeneficioFiscal,
                                                                                                            this._percentualFundoCombatePobrezaStInterno,
                                                                                                            this._baseCalculoStRetido,
                                                                                                            this._valorIcmsStRetido,
                                                                                                            this._percentualSubstituicaoTributaria,
                                                                                                            this._percentualBaseCalculoIcmsEfetivo,
                                                                                                            this._percentualIcmsEfetivo,
                                                                                                            this._percentualInterno,
                                                                                                            this._percentualFundoCombatePobreza,
                                                                                                            this._codigoBeneficioFiscalUf)
                        : new PercentualCobradoAnteriormentePorSubstituicaoTributariaDigitado(  cst,
                                                                                                this._operacaoFiscalReferencia,
                                                                                                this._origemMercadoria,
                                                                                                this._observacao,
                                                                                                this._enviarCodigoBeneficioFiscal,
                                                                                                this._percentualFundoCombatePobrezaStInterno,
                                                                                                this._baseCalculoStRetido,
                                                                                                this._valorIcmsStRetido,
                                                                                                this._percentualSubstituicaoTributaria,
                                                                                                this._percentualBaseCalculoIcmsEfetivo,
                                                                                                this._percentualIcmsEfetivo,
                                                                                                this._valorIcmsSubstituto,
                                                                                                this._codigoBeneficioFiscalUf));

            // Fuel charged previously. Only the previously retained ad rem rate, value and
            // quantity are passed, so values given to the other ad rem setters have no effect
            // here. The operation precedes the origin.
            this._situacaoTributaria.ToDo<ITributadoMonofasicaSobreCombustiveisCobradaAnteriormente>(cst =>
                    percentual = this._interestadual
                        ? new PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormenteInterestadualDigitado( cst,
                                                                                                                        this._operacaoFiscalReferencia,
                                                                                                                        this._origemMercadoria,
                                                                                                                        this._observacao,
                                                                                                                        this._enviarCodigoBeneficioFiscal,
                                                                                                                        this._percentualAdRemRetidoAnteriormente,
                                                                                                                        this._valorAdRemRetidoAnteriormente,
                                                                                                                        this._quantidadeTributadaRetidaAnteriormente,
                                                                                                                        this._codigoBeneficioFiscalUf)
                        : new PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormenteDigitado(   cst,
                                                                                                            this._operacaoFiscalReferencia,
                                                                                                            this._origemMercadoria,
                                                                                                            this._observacao,
                                                                                                            this._enviarCodigoBeneficioFiscal,
                                                                                                            this._percentualAdRemRetidoAnteriormente,
                                                                                                            this._valorAdRemRetidoAnteriormente,
                                                                                                            this._quantidadeTributadaRetidaAnteriormente,
                                                                                                            this._codigoBeneficioFiscalUf));

            // Non-taxed case. These class names carry no Digitado suffix, unlike every other class
            // built in Criar. Only the ICMS reason is consulted, never the ST reason.
            this._situacaoTributaria.ToDo<INaoTributado>(cst =>
            {
                // Desonerated when the ICMS reason is non-null with a non-zero Codigo and
                // HelperObject.IsNotNull accepts the situation's ToCSTICMS result. If either part
                // fails, the plain non-taxed class is built and the reason, desonerated value,
                // ICMS rate and indicator are not passed.
                if (this._motivoDesoneracaoIcms != null && this._motivoDesoneracaoIcms.Codigo != 0 && HelperObject.IsNotNull(this._situacaoTributaria.ToCSTICMS()))
                {
                    // The interstate desonerated class takes the internal rate, then the FCP rate,
                    // then the ICMS rate after the desonerated value. The local class takes the
                    // ICMS rate right after the desonerated value. Both then end with the
                    // indicator and the UF code.
                    percentual = this._interestadual
                        ? new PercentualNaoTributadoDesoneradoInterestadual(cst,
                                                                            this._operacaoFiscalReferencia,
                                                                            this._origemMercadoria,
                                                                            this._observacao,
                                                                            this._enviarCodigoBeneficioFiscal,
                                                                            this._motivoDesoneracaoIcms,
                                                                            this._valorIcmsDesonerado,
                                                                            this._percentualInterno,
                                                                            this._percentualFundoCombatePobreza,
                                                                            this._percentualIcms,
                                                                            this._indicadorDesoneracao,
                                                                            this._codigoBeneficioFiscalUf)
                        : new PercentualNaoTributadoDesonerado( cst,
                                                                this._operacaoFiscalReferencia,
                                                                this._origemMercadoria,
                                                                this._observacao,
                                                                this._enviarCodigoBeneficioFiscal,
                                                                this._motivoDesoneracaoIcms,
                                                                this._valorIcmsDesonerado,
                                                                this._percentualIcms,
                                                                this._indicadorDesoneracao,
                                                                this._codigoBeneficioFiscalUf);
                }
                else
                {
                    // Plain non-taxed classes. The local one takes only the common fields and the
                    // UF code. The interstate one adds the FCP rate and then the internal rate,
                    // which is the reverse of the order its desonerated counterpart uses.
                    percentual = this._interestadual
                        ? new PercentualNaoTributadoInterestadual(  cst,
                                                                    this._operacaoFiscalReferencia,
                                                                    this._origemMercadoria,
                                                                    this._observacao,
                                                                    this._enviarCodigoBeneficioFiscal,
                                                                    this._percentualFundoCombatePobreza,
                                                                    this._percentualInterno,
                                                                    this._codigoBeneficioFiscalUf)
                        : new PercentualNaoTributado(   cst,
                                                        this._operacaoFiscalReferencia,
                                                        this._origemMercadoria,
                                                        this._observacao,
                                                        this._enviarCodigoBeneficioFiscal,
                                                        this._codigoBeneficioFiscalUf);
                }
            });
                
            // Hands back the last object assigned by a lambda that ran, or null if none ran.
            // Callers receive that null directly rather than an exception.
            return percentual;
        }
    }
}
