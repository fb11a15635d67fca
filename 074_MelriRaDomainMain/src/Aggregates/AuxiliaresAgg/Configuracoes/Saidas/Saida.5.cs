/*
 * Holds a batch of settings for the Saida configuration group, a GrupoConfiguracao, each exposed
 * as a property over its own field. Every getter returns the field unchanged, and every setter
 * overwrites it, with no validation, conversion or side effect. Outside code can read every
 * setting here, but the protected setters mean only Saida and its subclasses can assign one. All
 * accessors are virtual, so a derived type can override reading, writing or both. No accessor
 * reads or writes another property's field, so these settings can be read or assigned in any
 * order, independently of each other.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
	public partial class Saida : GrupoConfiguracao
	{
		/// <summary>
		/// A settings object usually reaches this property through whatever assignment Saida or a
		/// subclass makes, because public callers have no setter available to them.
		/// </summary>
		public virtual MensagemRodapePreVenda MensagemRodapePreVenda
		{
			// The getter does no lazy creation and substitutes no default, so a caller gets
			// exactly the value the field holds at the moment of the read.
			get { return ll3IlL9qjNP; }
			// Any value the property type allows is stored as given, including null where the type
			// permits it; a check on a new value has to be made by the code that calls this
			// setter.
			protected set { ll3IlL9qjNP = value; }
		}
		/// <summary>
		/// The property's type and its name are the same identifier, which C# permits; in the
		/// declaration the first occurrence is read as the type.
		/// </summary>
		public virtual ImprimirDadosPagamentoNaDiscriminacaoServico
			ImprimirDadosPagamentoNaDiscriminacaoServico
		{
			get { return Ut2IlXQS9iA; }
			protected set { Ut2IlXQS9iA = value; }
		}
		/// <summary>
		/// Here the property name differs from its type name, so code that reads or overrides this
		/// setting must use the name RegistrarDadosObjetoNaObservacaoDoServicoAoFaturar.
		/// </summary>
		public virtual AdicionarDadosObjetoNaObservacaoDoServicoAoFaturar
			RegistrarDadosObjetoNaObservacaoDoServicoAoFaturar
		{
			get { return oDGIla8EU6D; }
			protected set { oDGIla8EU6D = value; }
		}
		public virtual AgruparServicosAoFaturarDavOs AgruparServicosAoFaturarDavOs
		{
			get { return QAGIlRl79gW; }
			protected set { QAGIlRl79gW = value; }
		}
		public virtual UtilizarPainelPedidosPontoDeVenda UtilizarPainelPedidosPontoDeVenda
		{
			get { return JT9Il9fApen; }
			protected set { JT9Il9fApen = value; }
		}
		public virtual UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao
			UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao
		{
			get { return MfLIlUr9sXQ; }
			protected set { MfLIlUr9sXQ = value; }
		}
		public virtual UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao
			UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao
		{
			get { return cViIlEcGXGP; }
			protected set { cViIlEcGXGP = value; }
		}
		/// <summary>
		/// Because the getter is virtual, a subclass can change what callers read for this setting
		/// without ever touching the field behind it.
		/// </summary>
		public virtual EmailSngpcAnvisa EmailSngpcAnvisa
		{
			get { return NW2IlFq4lYK; }
			protected set { NW2IlFq4lYK = value; }
		}
		public virtual SenhaSngpcAnvisa SenhaSngpcAnvisa
		{
			get { return qElIlTQLSGO; }
			protected set { qElIlTQLSGO = value; }
		}
		public virtual SequenciaTotemAutoatendimento SequenciaTotemAutoatendimento
		{
			get { return vNrIl0Wvuce; }
			protected set { vNrIl0Wvuce = value; }
		}
		public virtual NumeroMinimoSenha NumeroMinimoSenha
		{
			get { return QR5IlkNL1tN; }
			protected set { QR5IlkNL1tN = value; }
		}
		public virtual NumeroViasComprovanteCarteiraDigital NumeroViasComprovanteCarteiraDigital
		{
			get { return wd4IlMoJeDL; }
			protected set { wd4IlMoJeDL = value; }
		}
		/// <summary>
		/// This property and QuantidadeRegistrosCarregarBuscaMovimentacoes below are stored
		/// separately; assigning one does not update the other, so code that relies on both must
		/// set each.
		/// </summary>
		public virtual CarregarQuantidadeRegistrosBuscaMovimentacao
			CarregarQuantidadeRegistrosBuscaMovimentacao
		{
			get { return ROVIlbgCmTK; }
			protected set { ROVIlbgCmTK = value; }
		}
		public virtual QuantidadeRegistrosCarregarBuscaMovimentacoes
			QuantidadeRegistrosCarregarBuscaMovimentacoes
		{
			get { return ceGIlGZXICx; }
			protected set { ceGIlGZXICx = value; }
		}
		public virtual ObjetoPadrao ObjetoPadrao
		{
			get { return nq1IloUKN9G; }
			protected set { nq1IloUKN9G = value; }
		}
		public virtual ImprimirDanfeNfceEmFolhaA4 ImprimirDanfeNfceEmFolhaA4
		{
			get { return aJIIlfeMnAJ; }
			protected set { aJIIlfeMnAJ = value; }
		}
		public virtual NumeroViasComprovantePbm NumeroViasComprovantePbm
		{
			get { return PKJIlNTj4Ig; }
			protected set { PKJIlNTj4Ig = value; }
		}
		public virtual ObservacaoContratoLocacaoPadrao ObservacaoContratoLocacaoPadrao
		{
			get { return yECIl5MaK3C; }
			protected set { yECIl5MaK3C = value; }
		}
		public virtual MostrarOpcaoImportarTodasPendentes MostrarOpcaoImportarTodasPendentes
		{
			get { return xulIlKEuDxp; }
			protected set { xulIlKEuDxp = value; }
		}
		public virtual PermitirPreVendaComClienteConsumidor PermitirPreVendaComClienteConsumidor
		{
			get { return CnTIlmKv85j; }
			protected set { CnTIlmKv85j = value; }
		}
		public virtual ImprimirSaldoDevedorAposVenda ImprimirSaldoDevedorAposVenda
		{
			get { return Dg7Il7aDfjq; }
			protected set { Dg7Il7aDfjq = value; }
		}
		public virtual ImprimirCashbackDisponivelAposVenda ImprimirCashbackDisponivelAposVenda
		{
			get { return OdZIlCyrv0S; }
			protected set { OdZIlCyrv0S = value; }
		}
		public virtual ImprimirCodigoItemImpressoAmbienteDeProducao
			ImprimirCodigoItemImpressoAmbienteDeProducao
		{
			get { return EhbIlxRvte4; }
			protected set { EhbIlxRvte4 = value; }
		}
		public virtual ImprimirDescricaoAmbienteImpressoAmbienteDeProducao
			ImprimirDescricaoAmbienteImpressoAmbienteDeProducao
		{
			get { return ULWIlp9fpx9; }
			protected set { ULWIlp9fpx9 = value; }
		}
		public virtual MensagemViaEstabelecimento MensagemViaEstabelecimento
		{
			get { return lmgIlWtsjaq; }
			protected set { lmgIlWtsjaq = value; }
		}
		/// <summary>
		/// Nothing in these accessors ties this setting to PercentualLimiteValorUtilizacaoCashBack
		/// or TiposLimiteValorCashback; any dependency between them is up to the code that reads or
		/// sets them.
		/// </summary>
		public virtual LimitarUtilizacaoValorCashback LimitarUtilizacaoValorCashback
		{
			get { return dspIlJ0VCMn; }
			protected set { dspIlJ0VCMn = value; }
		}
		/// <summary>
		/// The setter performs no range check on this value, so any limit on the percentage must
		/// come from its type or from the calling code.
		/// </summary>
		public virtual PercentualLimiteValorUtilizacaoCashBack PercentualLimiteValorUtilizacaoCashBack
		{
			get { return vGJIl6I89Or; }
			protected set { vGJIl6I89Or = value; }
		}
		public virtual ImprimirImagemProdutoOrcamento ImprimirImagemProdutoOrcamento
		{
			get { return umJIldFh46h; }
			protected set { umJIldFh46h = value; }
		}
		public virtual SolicitarImpressaoImagensItensMovimentacao SolicitarImpressaoImagensItensMovimentacao
		{
			get { return pxvIllQ1gip; }
			protected set { pxvIllQ1gip = value; }
		}
		public virtual SolicitarImpressaoImagensAnexasDavOs SolicitarImpressaoImagensAnexasDavOs
		{
			get { return ucWIlYZRUKN; }
			protected set { ucWIlYZRUKN = value; }
		}
		public virtual ImprimirDadosDeTributacaoNoItem ImprimirDadosDeTributacaoNoItem
		{
			get { return hV5IlOs2UTc; }
			protected set { hV5IlOs2UTc = value; }
		}
		public virtual SuprimirTotalNotaDanfeSimplificadoEtiqueta SuprimirTotalNotaDanfeSimplificadoEtiqueta
		{
			get { return T88IlhnRtfq; }
			protected set { T88IlhnRtfq = value; }
		}
		public virtual SuprimirTotaisReformaTributariaDanfeNfe SuprimirTotaisReformaTributariaDanfeNfe
		{
			get { return VmGIlqPssHw; }
			protected set { VmGIlqPssHw = value; }
		}
		/// <summary>
		/// Each ModeloMensagem property from here on has its own field, so replacing the template
		/// for one kind of document leaves every other template at its current value.
		/// </summary>
		public virtual ModeloMensagemDav ModeloMensagemDav
		{
			get { return WngIl1MLSNO; }
			protected set { WngIl1MLSNO = value; }
		}
		public virtual ModeloMensagemDavOs ModeloMensagemDavOs
		{
			get { return gf1IlcKiftA; }
			protected set { gf1IlcKiftA = value; }
		}
		public virtual ModeloMensagemOrcamento ModeloMensagemOrcamento
		{
			get { return pf9IltHXxA9; }
			protected set { pf9IltHXxA9 = value; }
		}
		public virtual ModeloMensagemNotaFiscalEletronica ModeloMensagemNotaFiscalEletronica
		{
			get { return yJ5IlBS81mk; }
			protected set { yJ5IlBS81mk = value; }
		}
		public virtual ModeloMensagemCupomFiscalEletronico ModeloMensagemCupomFiscalEletronico
		{
			get { return RAtIlPsW167; }
			protected set { RAtIlPsW167 = value; }
		}
		public virtual ModeloMensagemNotaFiscalEletronicaCancelada
			ModeloMensagemNotaFiscalEletronicaCancelada
		{
			get { return Y9hIl2WlDLk; }
			protected set { Y9hIl2WlDLk = value; }
		}
		public virtual ModeloMensagemCupomFiscalEletronicoCancelado
			ModeloMensagemCupomFiscalEletronicoCancelado
		{
			get { return FvZIl3r8Z49; }
			protected set { FvZIl3r8Z49 = value; }
		}
		public virtual ModeloMensagemConhecimentoTransporteEletronico
			ModeloMensagemConhecimentoTransporteEletronico
		{
			get { return SKVIliwwBBE; }
			protected set { SKVIliwwBBE = value; }
		}
		public virtual ModeloMensagemManifestoEletronicoDocumentoFiscal
			ModeloMensagemManifestoEletronicoDocumentoFiscal
		{
			get { return jkWIl8rlFTw; }
			protected set { jkWIl8rlFTw = value; }
		}
		public virtual ModeloMensagemNotaFiscalServicoEletronica
			ModeloMensagemNotaFiscalServicoEletronica
		{
			get { return D6jIlv5gTvW; }
			protected set { D6jIlv5gTvW = value; }
		}
		public virtual ModeloMensagemNotaFiscalServicoEletronicaCancelada
			ModeloMensagemNotaFiscalServicoEletronicaCancelada
		{
			get { return xgEIlufwUoc; }
			protected set { xgEIlufwUoc = value; }
		}
		public virtual ModeloMensagemComprovanteEntrega ModeloMensagemComprovanteEntrega
		{
			get { return mjrIlgBlxkd; }
			protected set { mjrIlgBlxkd = value; }
		}
		/// <summary>
		/// The accessors only store and return this object; nothing here evaluates or applies it,
		/// so any formula logic runs wherever the value is consumed.
		/// </summary>
		public virtual FormulaDifal FormulaDifal
		{
			get { return CljIlScEp5k; }
			protected set { CljIlScEp5k = value; }
		}
		public virtual FormulaCreditoPresumido FormulaCreditoPresumido
		{
			get { return ewwIlZ3PyPx; }
			protected set { ewwIlZ3PyPx = value; }
		}
		public virtual SequenciaPedirMenu SequenciaPedirMenu
		{
			get { return q3gIl45jPOQ; }
			protected set { q3gIl45jPOQ = value; }
		}
		public virtual ListaEspeciePagamentoVisivel ListaEspeciePagamentoVisivel
		{
			get { return rkaIlzqTXNJ; }
			protected set { rkaIlzqTXNJ = value; }
		}
		public virtual EnviarBoletoCTeNoMesmoEmail EnviarBoletoCTeNoMesmoEmail
		{
			get { return EPHIYrao4EV; }
			protected set { EPHIYrao4EV = value; }
		}
		public virtual TiposLimiteValorCashback TiposLimiteValorCashback
		{
			get { return wleIYyFwLu0; }
			protected set { wleIYyFwLu0 = value; }
		}
		/// <summary>
		/// As with every other setting in the class, outside code can read this value, but only
		/// Saida or a subclass can replace it through the protected setter.
		/// </summary>
		public virtual ListaPessoasAutorizadasAcessarXml ListaPessoasAutorizadasAcessarXml
		{
			get { return JLEIYeDZKfs; }
			protected set { JLEIYeDZKfs = value; }
		}
	}
}
