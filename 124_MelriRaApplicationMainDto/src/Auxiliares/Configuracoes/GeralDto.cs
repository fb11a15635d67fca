/*
 * Holds one record of general settings as a flat set of typed wrapper objects, with one private
 * field and one property per setting, and derives a single readiness check from five of them.
 * Every field starts out holding a new object, most of them of a matching *DtoNull type. Every
 * setter rejects null with ArgumentNullException, so reading any property never yields null.
 * Callers can fill the object through the setters in any order. The only computed member,
 * ScanntechValido, reads the current values each time it is called and caches nothing.
 */
using MelriRa.Infrastructure.Crosscutting;

using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes {
    /// <summary>
    /// There is no explicit constructor, so the default parameterless one runs the field
    /// initializers in declaration order. Each setting therefore gets its starting wrapper object
    /// before any caller can read or replace it.
    /// </summary>
    public class GeralDto {
        /// <summary>
        /// Backing field for CasasDecimaisValorUnitario. Starting with an InteiroDtoNull instance
        /// instead of null lets callers read the property on a fresh object without a null check.
        /// Each field below repeats this pattern with its own wrapper type.
        /// </summary>
        private InteiroDto _CasasDecimaisValorUnitario = new InteiroDtoNull();

        /// <summary>
        /// value ?? throw raises the exception only when value is null. For example, setting
        /// CasasDecimaisValorUnitario = null throws ArgumentNullException with ParamName "value",
        /// and the assignment never happens, so the previous object stays in place.
        /// </summary>
        public InteiroDto CasasDecimaisValorUnitario { get => _CasasDecimaisValorUnitario; set => _CasasDecimaisValorUnitario = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// InteiroDto must be a reference type, since value ?? does not compile for a non-nullable
        /// struct. Only the reference is stored, so assigning one InteiroDto instance to two
        /// properties makes them share that single object.
        /// </summary>
        private InteiroDto _CasasDecimaisQuantidade = new InteiroDtoNull();

        public InteiroDto CasasDecimaisQuantidade { get => _CasasDecimaisQuantidade; set => _CasasDecimaisQuantidade = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// One of three ComboBoxDto properties, with TipoAgendamento and SomAlertaNotificacao. All
        /// three default to ComboBoxDtoNull and use the same null guard on set.
        /// </summary>
        private ComboBoxDto _TipoLivroMovimentacaoCombustivel = new ComboBoxDtoNull();

        public ComboBoxDto TipoLivroMovimentacaoCombustivel { get => _TipoLivroMovimentacaoCombustivel; set => _TipoLivroMovimentacaoCombustivel = value ?? throw new ArgumentNullException(nameof(value)); }

        private InteiroDto _CasasDecimaisEnviarConcentrador = new InteiroDtoNull();

        public InteiroDto CasasDecimaisEnviarConcentrador { get => _CasasDecimaisEnviarConcentrador; set => _CasasDecimaisEnviarConcentrador = value ?? throw new ArgumentNullException(nameof(value)); }

        private ComboBoxDto _TipoAgendamento = new ComboBoxDtoNull();

        public ComboBoxDto TipoAgendamento { get => _TipoAgendamento; set => _TipoAgendamento = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// Boolean settings are wrapped in BoleanoDto rather than stored as bool, so the field
        /// holds an object. ScanntechValido shows that the wrapped flag is read through its Valor
        /// member.
        /// </summary>
        private BoleanoDto _PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto = new BoleanoDtoNull();

        public BoleanoDto PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto { get => _PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto; set => _PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto = value ?? throw new ArgumentNullException(nameof(value)); }

        private BoleanoDto _AtualizarPrecoVendaFiliais = new BoleanoDtoNull();

        public BoleanoDto AtualizarPrecoVendaFiliais { get => _AtualizarPrecoVendaFiliais; set => _AtualizarPrecoVendaFiliais = value ?? throw new ArgumentNullException(nameof(value)); }

        private BoleanoDto _ImprimirFichaCadastral40Colunas = new BoleanoDtoNull();

        public BoleanoDto ImprimirFichaCadastral40Colunas { get => _ImprimirFichaCadastral40Colunas; set => _ImprimirFichaCadastral40Colunas = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// Page sizes for two lists. The class applies no range check to any integer setting, so a
        /// zero or negative value inside the wrapper reaches whatever reads it unchanged.
        /// </summary>
        private InteiroDto _RegistrosPorPaginaProdutoServico = new InteiroDtoNull();

        public InteiroDto RegistrosPorPaginaProdutoServico { get => _RegistrosPorPaginaProdutoServico; set => _RegistrosPorPaginaProdutoServico = value ?? throw new ArgumentNullException(nameof(value)); }

        private InteiroDto _RegistrosPorPaginaPessoa = new InteiroDtoNull();

        public InteiroDto RegistrosPorPaginaPessoa { get => _RegistrosPorPaginaPessoa; set => _RegistrosPorPaginaPessoa = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// Text settings use TextoDto. The setter checks only the wrapper reference, so a wrapper
        /// whose Valor is empty or null is accepted. Only ScanntechValido looks inside such values.
        /// </summary>
        private TextoDto _LicencaParametrizaSoft = new TextoDtoNull();

        public TextoDto LicencaParametrizaSoft { get => _LicencaParametrizaSoft; set => _LicencaParametrizaSoft = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _TokenParametrizaSoft = new TextoDtoNull();

        public TextoDto TokenParametrizaSoft { get => _TokenParametrizaSoft; set => _TokenParametrizaSoft = value ?? throw new ArgumentNullException(nameof(value)); }

        private InteiroDto _NumeroRegistrosSaneamentoIMendes = new InteiroDtoNull();

        public InteiroDto NumeroRegistrosSaneamentoIMendes { get => _NumeroRegistrosSaneamentoIMendes; set => _NumeroRegistrosSaneamentoIMendes = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// This key pair is declared as TextoDto, while other credentials such as SenhaDePagar use
        /// SenhaDto. Changing a declared wrapper type changes what every caller must construct and
        /// assign.
        /// </summary>
        private TextoDto _AccessKeyShipay = new TextoDtoNull();

        public TextoDto AccessKeyShipay { get => _AccessKeyShipay; set => _AccessKeyShipay = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _SecretKeyShipay = new TextoDtoNull();

        public TextoDto SecretKeyShipay { get => _SecretKeyShipay; set => _SecretKeyShipay = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// This flag is stored beside the three FNRH text settings that follow. The class applies
        /// no rule tying the flag to those fields, so any combination of values can be set.
        /// </summary>
        private BoleanoDto _UtilizarAmbienteHomologacaoFNRH = new BoleanoDtoNull();

        public BoleanoDto UtilizarAmbienteHomologacaoFNRH { get => _UtilizarAmbienteHomologacaoFNRH; set => _UtilizarAmbienteHomologacaoFNRH = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _AccessKeyFNRH = new TextoDtoNull();

        public TextoDto AccessKeyFNRH { get => _AccessKeyFNRH; set => _AccessKeyFNRH = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _SecretKeyFNRH = new TextoDtoNull();

        public TextoDto SecretKeyFNRH { get => _SecretKeyFNRH; set => _SecretKeyFNRH = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _ResponsavelKeyFNRH = new TextoDtoNull();

        public TextoDto ResponsavelKeyFNRH { get => _ResponsavelKeyFNRH; set => _ResponsavelKeyFNRH = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _EmailDePagar = new TextoDtoNull();

        public TextoDto EmailDePagar { get => _EmailDePagar; set => _EmailDePagar = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// SenhaDto settings default to SenhaDtoNull and follow the same guard as the text
        /// settings.
        /// </summary>
        private SenhaDto _SenhaDePagar = new SenhaDtoNull();

        public SenhaDto SenhaDePagar { get => _SenhaDePagar; set => _SenhaDePagar = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _TokenDePagar = new TextoDtoNull();

        public TextoDto TokenDePagar { get => _TokenDePagar; set => _TokenDePagar = value ?? throw new ArgumentNullException(nameof(value)); }

        private InteiroDto _QuantidadeMinimaCreditoDePagar = new InteiroDtoNull();

        public InteiroDto QuantidadeMinimaCreditoDePagar { get => _QuantidadeMinimaCreditoDePagar; set => _QuantidadeMinimaCreditoDePagar = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// One of six SelecaoDto properties, all of which start as SelecaoDtoNull.
        /// </summary>
        private SelecaoDto _AdministradoraCartaoShipay = new SelecaoDtoNull();

        public SelecaoDto AdministradoraCartaoShipay { get => _AdministradoraCartaoShipay; set => _AdministradoraCartaoShipay = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// The ZenrizoContabil settings are not contiguous. The token and company fields follow
        /// directly, but the two email fields come after
        /// VisualizarQuantidadeSaldoNaListaDeProdutosServicos and
        /// QuantidadeItensNotaAjusteMercadoria.
        /// </summary>
        private BoleanoDto _PermitirEnvioDeArquivosFiscaisZenrizoContabil = new BoleanoDtoNull();

        public BoleanoDto PermitirEnvioDeArquivosFiscaisZenrizoContabil { get => _PermitirEnvioDeArquivosFiscaisZenrizoContabil; set => _PermitirEnvioDeArquivosFiscaisZenrizoContabil = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _TokenZenrizoContabil = new TextoDtoNull();

        public TextoDto TokenZenrizoContabil { get => _TokenZenrizoContabil; set => _TokenZenrizoContabil = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _EmpresaRelacionadaZenrizoContabil = new TextoDtoNull();

        public TextoDto EmpresaRelacionadaZenrizoContabil { get => _EmpresaRelacionadaZenrizoContabil; set => _EmpresaRelacionadaZenrizoContabil = value ?? throw new ArgumentNullException(nameof(value)); }

        private BoleanoDto _VisualizarQuantidadeSaldoNaListaDeProdutosServicos = new BoleanoDtoNull();

        public BoleanoDto VisualizarQuantidadeSaldoNaListaDeProdutosServicos { get => _VisualizarQuantidadeSaldoNaListaDeProdutosServicos; set => _VisualizarQuantidadeSaldoNaListaDeProdutosServicos = value ?? throw new ArgumentNullException(nameof(value)); }

        private InteiroDto _QuantidadeItensNotaAjusteMercadoria = new InteiroDtoNull();

        public InteiroDto QuantidadeItensNotaAjusteMercadoria { get => _QuantidadeItensNotaAjusteMercadoria; set => _QuantidadeItensNotaAjusteMercadoria = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _EmailEmpresaZenrizoContabil = new TextoDtoNull();

        public TextoDto EmailEmpresaZenrizoContabil { get => _EmailEmpresaZenrizoContabil; set => _EmailEmpresaZenrizoContabil = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _EmailContadorZenrizoContabil = new TextoDtoNull();

        public TextoDto EmailContadorZenrizoContabil { get => _EmailContadorZenrizoContabil; set => _EmailContadorZenrizoContabil = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// First of the five inputs read by ScanntechValido. That getter counts this flag as on
        /// only when its Valor compares equal to true.
        /// </summary>
        private BoleanoDto _PermitirSincronizacaoDeDadosScanntech = new BoleanoDtoNull();

        public BoleanoDto PermitirSincronizacaoDeDadosScanntech { get => _PermitirSincronizacaoDeDadosScanntech; set => _PermitirSincronizacaoDeDadosScanntech = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// The user, password, company code and store number below are the other four inputs to
        /// ScanntechValido. Each wrapper's Valor must be a non-empty string for the getter to
        /// return true.
        /// </summary>
        private TextoDto _UsuarioScanntech = new TextoDtoNull();

        public TextoDto UsuarioScanntech { get => _UsuarioScanntech; set => _UsuarioScanntech = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// The password is a SenhaDto, yet ScanntechValido passes its Valor to string.IsNullOrEmpty
        /// just like the TextoDto fields. SenhaDto's Valor must therefore be a string for that
        /// getter to compile as written.
        /// </summary>
        private SenhaDto _SenhaScanntech = new SenhaDtoNull();

        public SenhaDto SenhaScanntech { get => _SenhaScanntech; set => _SenhaScanntech = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _CodigoEmpresaScanntech = new TextoDtoNull();

        public TextoDto CodigoEmpresaScanntech { get => _CodigoEmpresaScanntech; set => _CodigoEmpresaScanntech = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _NumeroLojaScanntech = new TextoDtoNull();

        public TextoDto NumeroLojaScanntech { get => _NumeroLojaScanntech; set => _NumeroLojaScanntech = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// Three numbered URL slots with identical handling. Nothing in this class links any of
        /// them to a particular setting.
        /// </summary>
        private TextoDto _Url1 = new TextoDtoNull();

        public TextoDto Url1 { get => _Url1; set => _Url1 = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _Url2 = new TextoDtoNull();

        public TextoDto Url2 { get => _Url2; set => _Url2 = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _Url3 = new TextoDtoNull();

        public TextoDto Url3 { get => _Url3; set => _Url3 = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// Unlike most fields, this one and QuantidadeDiasExibirMapaQuartos start as a plain
        /// InteiroDto rather than InteiroDtoNull. A type test against InteiroDtoNull is false for
        /// them until they are replaced.
        /// </summary>
        private InteiroDto _QuantidadeQuartosExibirMapaQuartos = new InteiroDto();

        public InteiroDto QuantidadeQuartosExibirMapaQuartos { get => _QuantidadeQuartosExibirMapaQuartos; set => _QuantidadeQuartosExibirMapaQuartos = value ?? throw new ArgumentNullException(nameof(value)); }

        private InteiroDto _QuantidadeDiasExibirMapaQuartos = new InteiroDto();

        public InteiroDto QuantidadeDiasExibirMapaQuartos { get => _QuantidadeDiasExibirMapaQuartos; set => _QuantidadeDiasExibirMapaQuartos = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// Both check-in and check-out times start as a plain DataHoraDto, the only DataHoraDto
        /// properties here, with no *Null variant used.
        /// </summary>
        private DataHoraDto _HorarioPadraoCheckOut = new DataHoraDto();

        public DataHoraDto HorarioPadraoCheckOut { get => _HorarioPadraoCheckOut; set => _HorarioPadraoCheckOut = value ?? throw new ArgumentNullException(nameof(value)); }

        private DataHoraDto _HorarioPadraoCheckInHunit = new DataHoraDto();

        public DataHoraDto HorarioPadraoCheckInHunit { get => _HorarioPadraoCheckInHunit; set => _HorarioPadraoCheckInHunit = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// Default service for hospedagem and for locacao. SequenciaHospedagem below is also a
        /// selection. All three are replaced as whole SelecaoDto objects.
        /// </summary>
        private SelecaoDto _ServicoPadraoHospedagem = new SelecaoDtoNull();

        public SelecaoDto ServicoPadraoHospedagem { get => _ServicoPadraoHospedagem; set => _ServicoPadraoHospedagem = value ?? throw new ArgumentNullException(nameof(value)); }

        private SelecaoDto _ServicoPadraoLocacao = new SelecaoDtoNull();

        public SelecaoDto ServicoPadraoLocacao { get => _ServicoPadraoLocacao; set => _ServicoPadraoLocacao = value ?? throw new ArgumentNullException(nameof(value)); }

        private SelecaoDto _SequenciaHospedagem = new SelecaoDtoNull();

        public SelecaoDto SequenciaHospedagem { get => _SequenciaHospedagem; set => _SequenciaHospedagem = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _LoginHunit = new TextoDtoNull();

        public TextoDto LoginHunit { get => _LoginHunit; set => _LoginHunit = value ?? throw new ArgumentNullException(nameof(value)); }

        private SenhaDto _SenhaHunit = new SenhaDtoNull();

        public SenhaDto SenhaHunit { get => _SenhaHunit; set => _SenhaHunit = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _CodigoHotelHunit = new TextoDtoNull();

        public TextoDto CodigoHotelHunit { get => _CodigoHotelHunit; set => _CodigoHotelHunit = value ?? throw new ArgumentNullException(nameof(value)); }

        private SenhaDto _SenhaControleFechaduras = new SenhaDtoNull();

        public SenhaDto SenhaControleFechaduras { get => _SenhaControleFechaduras; set => _SenhaControleFechaduras = value ?? throw new ArgumentNullException(nameof(value)); }

        private ComboBoxDto _SomAlertaNotificacao = new ComboBoxDtoNull();

        public ComboBoxDto SomAlertaNotificacao { get => _SomAlertaNotificacao; set => _SomAlertaNotificacao = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _SituacaoPadraoMapaQuartos = new TextoDtoNull();

        public TextoDto SituacaoPadraoMapaQuartos { get => _SituacaoPadraoMapaQuartos; set => _SituacaoPadraoMapaQuartos = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// Each Mostrar flag sits next to a day count. The class does not tie them together, so a
        /// count can be set while its flag is false or unset, and a reader must check both.
        /// </summary>
        private BoleanoDto _MostrarDiasAtrasadosGerenciamentoDiario = new BoleanoDtoNull();

        public BoleanoDto MostrarDiasAtrasadosGerenciamentoDiario { get => _MostrarDiasAtrasadosGerenciamentoDiario; set => _MostrarDiasAtrasadosGerenciamentoDiario = value ?? throw new ArgumentNullException(nameof(value)); }

        private InteiroDto _DiasAtrasoGerenciamentoDiario = new InteiroDtoNull();

        public InteiroDto DiasAtrasoGerenciamentoDiario { get => _DiasAtrasoGerenciamentoDiario; set => _DiasAtrasoGerenciamentoDiario = value ?? throw new ArgumentNullException(nameof(value)); }

        private BoleanoDto _MostrarDiasFuturosGerenciamentoDiario = new BoleanoDtoNull();

        public BoleanoDto MostrarDiasFuturosGerenciamentoDiario { get => _MostrarDiasFuturosGerenciamentoDiario; set => _MostrarDiasFuturosGerenciamentoDiario = value ?? throw new ArgumentNullException(nameof(value)); }

        private InteiroDto _DiasFuturoGerenciamentoDiario = new InteiroDtoNull();

        public InteiroDto DiasFuturoGerenciamentoDiario { get => _DiasFuturoGerenciamentoDiario; set => _DiasFuturoGerenciamentoDiario = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _GoogleMapsApiKey = new TextoDtoNull();

        public TextoDto GoogleMapsApiKey { get => _GoogleMapsApiKey; set => _GoogleMapsApiKey = value ?? throw new ArgumentNullException(nameof(value)); }

        private BoleanoDto _UsarImpresso40ColunasHospedagens = new BoleanoDtoNull();

        public BoleanoDto UsarImpresso40ColunasHospedagens { get => _UsarImpresso40ColunasHospedagens; set => _UsarImpresso40ColunasHospedagens = value ?? throw new ArgumentNullException(nameof(value)); }

        private BoleanoDto _CalcularPrecoPorHoraHospedagem = new BoleanoDtoNull();

        public BoleanoDto CalcularPrecoPorHoraHospedagem { get => _CalcularPrecoPorHoraHospedagem; set => _CalcularPrecoPorHoraHospedagem = value ?? throw new ArgumentNullException(nameof(value)); }

        private BoleanoDto _UtilizarPrePagoComoDescontoHospedagem = new BoleanoDtoNull();

        public BoleanoDto UtilizarPrePagoComoDescontoHospedagem { get => _UtilizarPrePagoComoDescontoHospedagem; set => _UtilizarPrePagoComoDescontoHospedagem = value ?? throw new ArgumentNullException(nameof(value)); }

        private BoleanoDto _GerarDavOsAutomaticamenteAoEfetuarCheckOut = new BoleanoDtoNull();

        public BoleanoDto GerarDavOsAutomaticamenteAoEfetuarCheckOut { get => _GerarDavOsAutomaticamenteAoEfetuarCheckOut; set => _GerarDavOsAutomaticamenteAoEfetuarCheckOut = value ?? throw new ArgumentNullException(nameof(value)); }

        private BoleanoDto _VerificarAnimalEdicao = new BoleanoDtoNull();

        public BoleanoDto VerificarAnimalEdicao { get => _VerificarAnimalEdicao; set => _VerificarAnimalEdicao = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _ObservacaoComprovanteReserva = new TextoDtoNull();

        public TextoDto ObservacaoComprovanteReserva { get => _ObservacaoComprovanteReserva; set => _ObservacaoComprovanteReserva = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _EmailAssinanteGuiaDaFarmacia = new TextoDtoNull();

        public TextoDto EmailAssinanteGuiaDaFarmacia { get => _EmailAssinanteGuiaDaFarmacia; set => _EmailAssinanteGuiaDaFarmacia = value ?? throw new ArgumentNullException(nameof(value)); }

        private SenhaDto _SenhaAssinanteGuiaDaFarmacia = new SenhaDtoNull();

        public SenhaDto SenhaAssinanteGuiaDaFarmacia { get => _SenhaAssinanteGuiaDaFarmacia; set => _SenhaAssinanteGuiaDaFarmacia = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// SenhaAssinanteAbcFarma has no matching email property in this class, unlike the
        /// GuiaDaFarmacia pair just above it.
        /// </summary>
        private SenhaDto _SenhaAssinanteAbcFarma = new SenhaDtoNull();

        public SenhaDto SenhaAssinanteAbcFarma { get => _SenhaAssinanteAbcFarma; set => _SenhaAssinanteAbcFarma = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// Like the room-map counts, the two location-map counts default to a plain InteiroDto
        /// rather than InteiroDtoNull.
        /// </summary>
        private InteiroDto _QuantidadeObjetosExibirMapaLocacoes = new InteiroDto();

        public InteiroDto QuantidadeObjetosExibirMapaLocacoes { get => _QuantidadeObjetosExibirMapaLocacoes; set => _QuantidadeObjetosExibirMapaLocacoes = value ?? throw new ArgumentNullException(nameof(value)); }

        private InteiroDto _QuantidadeDiasExibirMapaLocacoes = new InteiroDto();

        public InteiroDto QuantidadeDiasExibirMapaLocacoes { get => _QuantidadeDiasExibirMapaLocacoes; set => _QuantidadeDiasExibirMapaLocacoes = value ?? throw new ArgumentNullException(nameof(value)); }

        private SelecaoDto _SequenciaLocacao = new SelecaoDtoNull();

        public SelecaoDto SequenciaLocacao { get => _SequenciaLocacao; set => _SequenciaLocacao = value ?? throw new ArgumentNullException(nameof(value)); }

        private BoleanoDto _ProtegerPdfExportadoComSenha = new BoleanoDtoNull();

        public BoleanoDto ProtegerPdfExportadoComSenha { get => _ProtegerPdfExportadoComSenha; set => _ProtegerPdfExportadoComSenha = value ?? throw new ArgumentNullException(nameof(value)); }

        private SelecaoDto _ObservacaoPadraoImpressoGenericoAnimal = new SelecaoDtoNull();

        public SelecaoDto ObservacaoPadraoImpressoGenericoAnimal { get => _ObservacaoPadraoImpressoGenericoAnimal; set => _ObservacaoPadraoImpressoGenericoAnimal = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// The only DominioDto property. It starts as a default-constructed DominioDto, since no
        /// *Null variant is used for this type.
        /// </summary>
        private DominioDto _Dominio = new DominioDto();

        public DominioDto Dominio { get => _Dominio; set => _Dominio = value ?? throw new ArgumentNullException(nameof(value)); }

        private BoleanoDto _SanearIMendesAutomaticamente = new BoleanoDtoNull();

        public BoleanoDto SanearIMendesAutomaticamente { get => _SanearIMendesAutomaticamente; set => _SanearIMendesAutomaticamente = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _TokenPlacaFipe = new TextoDtoNull();

        public TextoDto TokenPlacaFipe { get => _TokenPlacaFipe; set => _TokenPlacaFipe = value ?? throw new ArgumentNullException(nameof(value)); }

        private BoleanoDto _ExigirAutorizacaoTerceiro = new BoleanoDtoNull();

        public BoleanoDto ExigirAutorizacaoTerceiro { get => _ExigirAutorizacaoTerceiro; set => _ExigirAutorizacaoTerceiro = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// A cashback validity expressed as a day count. Like every InteiroDto here, no check stops
        /// a zero or negative value.
        /// </summary>
        private InteiroDto _DiasValidadeCashback = new InteiroDtoNull();

        public InteiroDto DiasValidadeCashback { get => _DiasValidadeCashback; set => _DiasValidadeCashback = value ?? throw new ArgumentNullException(nameof(value)); }

        private BoleanoDto _PermitirSincronizacaoGalsazaPro = new BoleanoDtoNull();

        public BoleanoDto PermitirSincronizacaoGalsazaPro { get => _PermitirSincronizacaoGalsazaPro; set => _PermitirSincronizacaoGalsazaPro = value ?? throw new ArgumentNullException(nameof(value)); }

        private TextoDto _ApiKeyGalsazaPro = new TextoDtoNull();

        public TextoDto ApiKeyGalsazaPro { get => _ApiKeyGalsazaPro; set => _ApiKeyGalsazaPro = value ?? throw new ArgumentNullException(nameof(value)); }

        private SenhaDto _SecretGalsazaPro = new SenhaDtoNull();

        public SenhaDto SecretGalsazaPro { get => _SecretGalsazaPro; set => _SecretGalsazaPro = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// This is the last stored setting. ScanntechValido after it has no backing field and no
        /// setter, so it cannot be assigned or serialized back as input through a setter.
        /// </summary>
        private BoleanoDto _UtilizarShipayDePagar = new BoleanoDtoNull();

        public BoleanoDto UtilizarShipayDePagar { get => _UtilizarShipayDePagar; set => _UtilizarShipayDePagar = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// Computed on each read from five stored settings, so it always reflects the latest
        /// assignments. Because nothing is cached, replacing any of the five wrappers changes the
        /// result at once.
        /// </summary>
        public bool ScanntechValido
        {
            get
            {
                // The nested ifs act as a short-circuit AND, checked in order. Example: flag true,
                // user "a", password empty. The third test fails, the company and store checks
                // never run, and the getter returns false. All five must pass to reach return
                // true.
                if (PermitirSincronizacaoDeDadosScanntech?.Valor == true)
                    if (!string.IsNullOrEmpty(UsuarioScanntech?.Valor))
                        if (!string.IsNullOrEmpty(SenhaScanntech?.Valor))
                            if (!string.IsNullOrEmpty(CodigoEmpresaScanntech?.Valor))
                                if (!string.IsNullOrEmpty(NumeroLojaScanntech?.Valor))
                                    return true;
                // Reached whenever any one of the five checks fails, including when the flag's
                // Valor is false or has no value.
                return false;
            }
        }
    }
}
