/*
 * Holds the server-side settings for issuing electronic fiscal documents as a flat data-transfer
 * object with no behaviour of its own. Each wrapped value sits in a private backing field exposed
 * through a plain get/set property. Every backing field starts out as the matching ...Null subtype
 * of its declared type, so a new instance returns an object for each wrapped property until a
 * caller assigns another one. Setters store whatever they receive, null included, without checks.
 * Plain flags, the enum and the two parameter strings take inline defaults, and no member depends
 * on another or needs calls in a set order.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    public class NFeServidorDto
    {
        #region Informações Gerais
        /// <summary>
        /// Each wrapped field below follows this pattern: it is initialised to the ...Null variant
        /// of its declared type, so reading the property before any assignment gives that
        /// placeholder instance and not a null reference.
        /// </summary>
        private TextoDto _certificadoDigitalNFeThumbPrint = new TextoDtoNull();        
        public TextoDto CertificadoDigitalNFeThumbPrint { get => _certificadoDigitalNFeThumbPrint; set => _certificadoDigitalNFeThumbPrint = value; }

        private TextoDto _validadeCertificado = new TextoDtoNull();
        public TextoDto ValidadeCertificado { get => _validadeCertificado; set => _validadeCertificado = value; }

        /// <summary>
        /// Two separate day counts are kept for certificate expiry warnings, one ordinary and one
        /// critical. Nothing here checks that either is positive or that the critical count is
        /// smaller than the ordinary one.
        /// </summary>
        private InteiroDto _diasAvisoVencimentoCertificado = new InteiroDtoNull();
        public InteiroDto DiasAvisoVencimentoCertificado { get => _diasAvisoVencimentoCertificado; set => _diasAvisoVencimentoCertificado = value; }

        private InteiroDto _diasAvisoCriticoVencimentoCertificado = new InteiroDtoNull();
        public InteiroDto DiasAvisoCriticoVencimentoCertificado { get => _diasAvisoCriticoVencimentoCertificado; set => _diasAvisoCriticoVencimentoCertificado = value; }

        /// <summary>
        /// TipoAmbiente is a separate field from TipoAmbienteNfse declared further down, so setting
        /// one leaves the other unchanged.
        /// </summary>
        private ComboBoxDto _tipoAmbiente = new ComboBoxDtoNull();
        public ComboBoxDto TipoAmbiente { get => _tipoAmbiente; set => _tipoAmbiente = value; }

        private ComboBoxDto _modalidadeContingenciaPadraoNfe = new ComboBoxDtoNull();
        public ComboBoxDto ModalidadeContingenciaPadraoNfe { get => _modalidadeContingenciaPadraoNfe; set => _modalidadeContingenciaPadraoNfe = value; }

        private ComboBoxDto _tipoEmissaoNFe = new ComboBoxDtoNull();
        public ComboBoxDto TipoEmissaoNFe { get => _tipoEmissaoNFe; set => _tipoEmissaoNFe = value; }

        private ComboBoxDto _tipoEmissaoCTe = new ComboBoxDtoNull();
        public ComboBoxDto TipoEmissaoCTe { get => _tipoEmissaoCTe; set => _tipoEmissaoCTe = value; }

        private ComboBoxDto _modalidadeContingenciaPadraoNFCe = new ComboBoxDtoNull();
        public ComboBoxDto ModalidadeContingenciaPadraoNFCe { get => _modalidadeContingenciaPadraoNFCe; set => _modalidadeContingenciaPadraoNFCe = value; }

        private ComboBoxDto _tipoEmissaoNFCe = new ComboBoxDtoNull();
        public ComboBoxDto TipoEmissaoNFCe { get => _tipoEmissaoNFCe; set => _tipoEmissaoNFCe = value; }

        private TextoDto _identificadorCSCNFCe = new TextoDtoNull();
        public TextoDto IdentificadorCSCNFCe { get => _identificadorCSCNFCe; set => _identificadorCSCNFCe = value; }

        private TextoDto _cscCodigoSegurancaContribuinteNFCe = new TextoDtoNull();
        public TextoDto CSCCodigoSegurancaContribuinteNFCe { get => _cscCodigoSegurancaContribuinteNFCe; set => _cscCodigoSegurancaContribuinteNFCe = value; }

        private ComboBoxDto _modalidadeContingenciaPadraoCTe = new ComboBoxDtoNull();
        public ComboBoxDto ModalidadeContingenciaPadraoCTe { get => _modalidadeContingenciaPadraoCTe; set => _modalidadeContingenciaPadraoCTe = value; }

        private ComboBoxDto _tipoEmissaoMDFe = new ComboBoxDtoNull();
        public ComboBoxDto TipoEmissaoMDFe { get => _tipoEmissaoMDFe; set => _tipoEmissaoMDFe = value; }

        private TextoDto _loginNfse = new TextoDtoNull();
        public TextoDto LoginNfse { get => _loginNfse; set => _loginNfse = value; }

        /// <summary>
        /// Password-like values use SenhaDto with a SenhaDtoNull default instead of TextoDto, and
        /// this class treats them the same as every other wrapped field: stored and returned as
        /// given.
        /// </summary>
        private SenhaDto _senhaNfse = new SenhaDtoNull();
        public SenhaDto SenhaNfse { get => _senhaNfse; set => _senhaNfse = value; }

        private ComboBoxDto _tipoEnvioLoteNFe = new ComboBoxDtoNull();
        public ComboBoxDto TipoEnvioLoteNFe { get => _tipoEnvioLoteNFe; set => _tipoEnvioLoteNFe = value; }

        private ComboBoxDto _tipoEnvioLoteNFCe = new ComboBoxDtoNull();
        public ComboBoxDto TipoEnvioLoteNFCe { get => _tipoEnvioLoteNFCe; set => _tipoEnvioLoteNFCe = value; }

        private ComboBoxDto _tipoEnvioLoteNFSe = new ComboBoxDtoNull();
        public ComboBoxDto TipoEnvioLoteNFSe { get => _tipoEnvioLoteNFSe; set => _tipoEnvioLoteNFSe = value; }

        /// <summary>
        /// These five plain flags default to true, so a new instance has all of them switched on
        /// until a caller clears them. EnviarEventosConciliacaoFinanceira further down is the only
        /// plain flag that defaults to false.
        /// </summary>
        public bool GerarNovosCodigosPagamentoNt2020006 { get; set; } = true;
        public bool GerarQRVersao3Nt2025001 { get; set; } = true;
        public bool GerarCamposReferenteReformaTributariaConsumo { get; set; } = true;
        public bool TransmitirNfceEmContingenciaAutomaticamente { get; set; } = true;
        public bool PossuiCnc { get; set; } = true;

        private SenhaDto _pin = new SenhaDtoNull();
        public SenhaDto Pin { get => _pin; set => _pin = value; }

        private TextoDto _numeroAEDFe = new TextoDtoNull();
        public TextoDto NumeroAEDFe { get => _numeroAEDFe; set => _numeroAEDFe = value; }

        private TextoDto _codigoUsuario = new TextoDtoNull();
        public TextoDto CodigoUsuario { get => _codigoUsuario; set => _codigoUsuario = value; }

        private TextoDto _codigoContribuinte = new TextoDtoNull();
        public TextoDto CodigoContribuinte { get => _codigoContribuinte; set => _codigoContribuinte = value; }

        private TextoDto _chavePrivadaNfseIssWeb = new TextoDtoNull();
        public TextoDto ChavePrivadaNfseIssWeb { get => _chavePrivadaNfseIssWeb; set => _chavePrivadaNfseIssWeb = value; }

        private TextoDto _usuarioNfseIssWeb = new TextoDtoNull();
        public TextoDto UsuarioNfseIssWeb { get => _usuarioNfseIssWeb; set => _usuarioNfseIssWeb = value; }

        private SenhaDto _senhaNfseIssWeb = new SenhaDtoNull();
        public SenhaDto SenhaNfseIssWeb { get => _senhaNfseIssWeb; set => _senhaNfseIssWeb = value; }

        /// <summary>
        /// Defaults to PadraoNfse.DIGIFRED when no value is assigned. The enum comes from the
        /// Crosscutting namespace imported at the top.
        /// </summary>
        public PadraoNfse PadraoNfse { get; set; } = PadraoNfse.DIGIFRED;

        /// <summary>
        /// Starts as string.Empty and not null, so a read before any assignment yields an empty
        /// string. The national NFS-e parameters are held in a separate text field below, and the
        /// two are not kept in step.
        /// </summary>
        private string _parametrosNfseToText = string.Empty;
        public string ParametrosNfseToText { get => _parametrosNfseToText; set => _parametrosNfseToText = value; }

        private string _parametrosNfseNacionalToText = string.Empty;
        public string ParametrosNfseNacionalToText { get => _parametrosNfseNacionalToText; set => _parametrosNfseNacionalToText = value; }

        /// <summary>
        /// Defaults to false, unlike the plain flags grouped above.
        /// </summary>
        public bool EnviarEventosConciliacaoFinanceira { get; set; } = false;

        /// <summary>
        /// Unlike the plain bool flags, this setting is wrapped in BoleanoDto and starts as
        /// BoleanoDtoNull, so this class gives it no true/false default of its own.
        /// </summary>
        private BoleanoDto _transmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano = new BoleanoDtoNull();
        public BoleanoDto TransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano { get => _transmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano; set => _transmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano = value; }

        private TextoDto _inscricaoSequencialNfseSiappa = new TextoDtoNull();
        public TextoDto InscricaoSequencialNfseSiappa { get => _inscricaoSequencialNfseSiappa; set => _inscricaoSequencialNfseSiappa = value; }

        private SenhaDto _senhaNfseSiappa = new SenhaDtoNull();
        public SenhaDto SenhaNfseSiappa { get => _senhaNfseSiappa; set => _senhaNfseSiappa = value; }

        private TextoDto _arquivoAutorizacaoRps = new TextoDtoNull();
        public TextoDto ArquivoAutorizacaoRps { get => _arquivoAutorizacaoRps; set => _arquivoAutorizacaoRps = value; }

        private TextoDto _chaveAcesso = new TextoDtoNull();
        public TextoDto ChaveAcesso { get => _chaveAcesso; set => _chaveAcesso = value; }

        private ComboBoxDto _tipoAmbienteNfse = new ComboBoxDtoNull();
        public ComboBoxDto TipoAmbienteNfse { get => _tipoAmbienteNfse; set => _tipoAmbienteNfse = value; }

        /// <summary>
        /// Starts as ListaDtoNull. It sits alongside the
        /// TransmitirNfceEmContingenciaAutomaticamente flag, but this class does not tie the two
        /// together, and setting one has no effect on the other.
        /// </summary>
        private ListaDto _rejeicoesParaTransmitirNfceEmContingenciaAutomaticamente = new ListaDtoNull();
        public ListaDto RejeicoesParaTransmitirNfceEmContingenciaAutomaticamente { get => _rejeicoesParaTransmitirNfceEmContingenciaAutomaticamente; set => _rejeicoesParaTransmitirNfceEmContingenciaAutomaticamente = value; }

        /// <summary>
        /// Like every other field in the region, the chosen item is only stored and returned, with
        /// no validation against the other settings.
        /// </summary>
        private ComboBoxDto _tipoDescontoNfse = new ComboBoxDtoNull();
        public ComboBoxDto TipoDescontoNfse { get => _tipoDescontoNfse; set => _tipoDescontoNfse = value; }
        #endregion
    }
}
