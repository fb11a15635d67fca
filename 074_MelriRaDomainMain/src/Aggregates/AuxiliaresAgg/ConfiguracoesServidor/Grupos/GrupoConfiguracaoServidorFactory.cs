/*
 * Builds server configuration groups: it collects setting values through chainable setters and
 * then builds one of six group objects from them in Criar<T>. Setters that take a Tipo downcast it
 * to the matching setting kind (Texto, ComboBox, Senha, Inteiro, Boleano or Lista), wrap its value
 * in a typed domain object and store it in a field. Setters that take plain values store them as
 * given. Every setter returns the same instance, so calls can be chained. The fields persist
 * across calls, so the expected order is setters first, then Criar<T>, which reads only the fields
 * its target group needs.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;

using MelriRa.Infrastructure.Crosscutting.Function.Backup;

using System;
using System.Collections;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos
{
	/// <summary>
	/// A mutable builder with no reset. Each instance keeps every value set on it, so building a
	/// second group from the same instance reuses earlier values. Any field never set keeps its
	/// default: null for references, false for bools, 0 for ints and DateTime.MinValue for
	/// DateTimes, and that default is what Criar&lt;T&gt; passes on.
	/// </summary>
	public class GrupoConfiguracaoServidorFactory
	{
		/// <summary>
		/// Fields are written only by the setters below and read only by Criar&lt;T&gt;, where each
		/// one goes to a single group: proxy and image fields to Geral, company and contact fields
		/// to Revenda, document-emission fields to NFe, and the rest to Backup, Catraca or
		/// RotinaAutomatizada.
		/// </summary>
		private CertificadoDigitalNFeThumbPrint _certificadoDigitalNFeThumbPrint;

		private CodigoContribuinte _codigoContribuinte;

		private CodigoUsuario _codigoUsuario;

		private string _contato;

		private CSCCodigoSegurancaContribuinteNFCe _cscCodigoSegurancaContribuinteNFCe;

		/// <summary>
		/// Plural list of directories, passed to Backup. It is separate from the singular
		/// _diretorio, which goes to Catraca.
		/// </summary>
		private IEnumerable<string> _diretorios;

		private string _email;

		private EnderecoProxy _enderecoProxy;

		private bool _gerarBackupIniciarServidor;

		private IEnumerable<HorarioBackup> _horarios;

		private IdentificadorCSCNFCe _identificadorCSCNFCe;

		private LoginNfse _loginNfse;

		/// <summary>
		/// Plain int with no range check here; it stays 0 if SetarDiasManterBackup is never called.
		/// </summary>
		private int _diasManterBackup;

		private ModalidadeContingenciaPadraoCTe _modalidadeContingenciaPadraoCTe;

		private ModalidadeContingenciaPadraoNFCe _modalidadeContingenciaPadraoNFCe;

		private ModalidadeContingenciaPadraoNfe _modalidadeContingenciaPadraoNfe;

		private NumeroAEDFe _numeroAEDFe;

		private Pin _pin;

		private PortaProxy _portaProxy;

		private string _razaoSocial;

		private bool _receberEmailDeSuporte;

		private SenhaNfse _senhaNfse;

		private SenhaProxy _senhaProxy;

		/// <summary>
		/// Passed to NFe. It is set only by SetarTipoAmbiente and is distinct from
		/// _tipoAmbienteNfse, which has its own setter.
		/// </summary>
		private TipoAmbiente _tipoAmbiente;

		private TipoEmissaoCTe _tipoEmissaoCTe;

		private TipoEmissaoMDFe _tipoEmissaoMDFe;

		private TipoEmissaoNFCe _tipoEmissaoNFCe;

		private TipoEmissaoNFe _tipoEmissaoNFe;

		private TipoEnvioLoteNFCe _tipoEnvioLoteNFCe;

		private TipoEnvioLoteNFSe _tipoEnvioLoteNFSe;

		private TipoEnvioLoteNFe _tipoEnvioLoteNFe;

		private UsuarioProxy _usuarioProxy;

		private ValidadeCertificado _validadeCertificado;

		private DiasAvisoVencimentoCertificado _diasAvisoVencimentoCertificado;

		private DiasAvisoCriticoVencimentoCertificado _diasAvisoCriticoVencimentoCertificado;

		/// <summary>
		/// Holds a StatusComanda; the field name adds the "after collection" meaning, which the
		/// type itself does not carry.
		/// </summary>
		private StatusComanda _statusComandaAposRecolhimento;

		private string _diretorio;

		private bool _gerarArquivosPreVenda;

		private bool _gerarArquivosMesaContaCliente;

		private ChavePrivadaNfseIssWeb _chavePrivadaNfseIssWeb;

		private UsuarioNfseIssWeb _usuarioNfseIssWeb;

		private SenhaNfseIssWeb _senhaNfseIssWeb;

		private string _site;

		private string _whatsApp;

		/// <summary>
		/// The four image arrays are stored by reference, and no copy is made in this class. The
		/// background image goes to Revenda and the three point-of-sale images go to Geral.
		/// </summary>
		private byte[] _imagemFundo;

		private byte[] _imagemPontoDeVenda1;

		private byte[] _imagemPontoDeVenda2;

		private byte[] _imagemPontoDeVenda3;

		private BackupArquivosDfe _backupArquivosDfe;

		/// <summary>
		/// Stays DateTime.MinValue unless SetarDataInicioEnvioArquivosBlocoX is called, and Revenda
		/// receives it either way.
		/// </summary>
		private DateTime _dataInicioEnvioArquivosBlocoX;

		private TempoParaTransicaoDaImagem _tempoParaTransicaoDaImagem;

		private string _cnpj;

		private string _mensagemRetornoSucessoEnvioSolicitacao;

		private bool _gerarNovosCodigosPagamentoNt2020006;

		private bool _gerarQRVersao3Nt2025001;

		private bool _transmitirNfceEmContingenciaAutomaticamente;

		private TransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano _transmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano;

		private bool _bloquearAlteracaoCodigoInterno;

		private bool _utilizarMasterRemote;

		private InscricaoSequencialNfseSiappa _inscricaoSequencialNfseSiappa;

		private SenhaNfseSiappa _senhaNfseSiappa;

		private bool _executarAjustarQuantidadeReservada;

		/// <summary>
		/// The three schedule times and the _executarAjustarQuantidadeReservada flag are the only
		/// inputs to RotinaAutomatizada.
		/// </summary>
		private DateTime _horarioAjustarQuantidadeReservada;

		private DateTime _segundoHorarioAjustarQuantidadeReservada;

		private DateTime _terceiroHorarioAjustarQuantidadeReservada;

		private ArquivoAutorizacaoRps _arquivoAutorizacaoRps;

		private ChaveAcesso _chaveAcesso;

		private TipoAmbienteNfse _tipoAmbienteNfse;

		private bool _possuiCnc;

		private bool _gerarCamposReferenteReformaTributariaConsumo;

		private bool _enviarEventosConciliacaoFinanceira;

		/// <summary>
		/// Built from a Lista setting whose value is treated as a non-generic IEnumerable.
		/// </summary>
		private ListaRejeicoes _rejeicoesParaTransmitirNfceEmContingenciaAutomaticamente;

		private TipoDescontoNfse _tipoDescontoNfse;

		/// <summary>
		/// Shared pattern for Tipo setters: the "as" cast yields null both when the argument is
		/// null and when it is a different Tipo subtype. In either case the field keeps its
		/// previous value rather than being cleared. A CSC passed as a ComboBox instead of a Texto
		/// is therefore silently ignored.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarCSCCodigoSegurancaContribuinteNFCe(Tipo cscCodigoSegurancaContribuinteNfCe)
		{
			Texto texto = cscCodigoSegurancaContribuinteNfCe as Texto;
			if (!HelperObject.IsNull(texto))
			{
				// Texto-based setters hand the Valor, cast to string, to the domain type's
				// constructor.
				_cscCodigoSegurancaContribuinteNFCe = new CSCCodigoSegurancaContribuinteNFCe((string)texto.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarIdentificadorCSCNFCe(Tipo identificadorCSCNFCe)
		{
			Texto texto = identificadorCSCNFCe as Texto;
			if (!HelperObject.IsNull(texto))
			{
				_identificadorCSCNFCe = new IdentificadorCSCNFCe((string)texto.Valor);
			}
			return this;
		}

		/// <summary>
		/// ComboBox-based setters pass comboBox.Valor straight to the constructor without a string
		/// cast. The same skip-on-mismatch rule applies.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarModalidadeContingenciaPadraoNFCe(Tipo modalidadeContingenciaPadraoNFCe)
		{
			ComboBox comboBox = modalidadeContingenciaPadraoNFCe as ComboBox;
			if (!HelperObject.IsNull(comboBox))
			{
				_modalidadeContingenciaPadraoNFCe = new ModalidadeContingenciaPadraoNFCe(comboBox.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarTipoEmissaoNFCe(Tipo tipoEmissaoNFCe)
		{
			ComboBox comboBox = tipoEmissaoNFCe as ComboBox;
			if (!HelperObject.IsNull(comboBox))
			{
				_tipoEmissaoNFCe = new TipoEmissaoNFCe(comboBox.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarTipoAmbiente(Tipo tipoAmbiente)
		{
			ComboBox comboBox = tipoAmbiente as ComboBox;
			if (!HelperObject.IsNull(comboBox))
			{
				_tipoAmbiente = new TipoAmbiente(comboBox.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarCertificadoDigitalNFeThumbPrint(Tipo certificadoDigitalNFeThumbPrint)
		{
			Texto texto = certificadoDigitalNFeThumbPrint as Texto;
			if (!HelperObject.IsNull(texto))
			{
				_certificadoDigitalNFeThumbPrint = new CertificadoDigitalNFeThumbPrint((string)texto.Valor);
			}
			return this;
		}

		/// <summary>
		/// Senha-based setters read ValorDescifrado, not Valor. The same applies to
		/// SetarSenhaNfseIssWeb, SetarSenhaNfse, SetarSenhaProxy and SetarSenhaNfseSiappa.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarPin(Tipo pin)
		{
			Senha senha = pin as Senha;
			if (!HelperObject.IsNull(senha))
			{
				_pin = new Pin((string)senha.ValorDescifrado);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarModalidadeContingenciaPadraoNfe(Tipo modalidadeContingenciaPadraoNfe)
		{
			ComboBox comboBox = modalidadeContingenciaPadraoNfe as ComboBox;
			if (!HelperObject.IsNull(comboBox))
			{
				_modalidadeContingenciaPadraoNfe = new ModalidadeContingenciaPadraoNfe(comboBox.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarTipoEmissaoNFe(Tipo tipoEmissaoNFe)
		{
			ComboBox comboBox = tipoEmissaoNFe as ComboBox;
			if (!HelperObject.IsNull(comboBox))
			{
				_tipoEmissaoNFe = new TipoEmissaoNFe(comboBox.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarTipoEmissaoCTe(Tipo tipoEmissaoCTe)
		{
			ComboBox comboBox = tipoEmissaoCTe as ComboBox;
			if (!HelperObject.IsNull(comboBox))
			{
				_tipoEmissaoCTe = new TipoEmissaoCTe(comboBox.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarTipoEmissaoMDFe(Tipo tipoEmissaoMDFe)
		{
			ComboBox comboBox = tipoEmissaoMDFe as ComboBox;
			if (!HelperObject.IsNull(comboBox))
			{
				_tipoEmissaoMDFe = new TipoEmissaoMDFe(comboBox.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarTipoEnvioLoteNFe(Tipo tipoEnvioLoteNFe)
		{
			ComboBox comboBox = tipoEnvioLoteNFe as ComboBox;
			if (!HelperObject.IsNull(comboBox))
			{
				_tipoEnvioLoteNFe = new TipoEnvioLoteNFe(comboBox.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarTipoEnvioLoteNFCe(Tipo tipoEnvioLoteNFCe)
		{
			ComboBox comboBox = tipoEnvioLoteNFCe as ComboBox;
			if (!HelperObject.IsNull(comboBox))
			{
				_tipoEnvioLoteNFCe = new TipoEnvioLoteNFCe(comboBox.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarTipoEnvioLoteNFSe(Tipo tipoEnvioLoteNFSe)
		{
			ComboBox comboBox = tipoEnvioLoteNFSe as ComboBox;
			if (!HelperObject.IsNull(comboBox))
			{
				_tipoEnvioLoteNFSe = new TipoEnvioLoteNFSe(comboBox.Valor);
			}
			return this;
		}

		/// <summary>
		/// Although it holds a validity value, it is read from a Texto setting as a string, not
		/// from a date.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarValidadeCertificado(Tipo validadeCertificado)
		{
			Texto texto = validadeCertificado as Texto;
			if (!HelperObject.IsNull(texto))
			{
				_validadeCertificado = new ValidadeCertificado((string)texto.Valor);
			}
			return this;
		}

		/// <summary>
		/// Inteiro-based setters pass inteiro.Valor directly. Any range rule lives in the domain
		/// type's constructor, not here.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarDiasAvisoVencimentoCertificado(Tipo diasAvisoVencimentoCertificado)
		{
			Inteiro inteiro = diasAvisoVencimentoCertificado as Inteiro;
			if (!HelperObject.IsNull(inteiro))
			{
				_diasAvisoVencimentoCertificado = new DiasAvisoVencimentoCertificado(inteiro.Valor);
			}
			return this;
		}

		/// <summary>
		/// Must be read from an Inteiro, as the non-critical warning days are. Either one stays
		/// null if the setting arrives as another subtype.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarDiasAvisoCriticoVencimentoCertificado(Tipo diasAvisoCriticoVencimentoCertificado)
		{
			Inteiro inteiro = diasAvisoCriticoVencimentoCertificado as Inteiro;
			if (!HelperObject.IsNull(inteiro))
			{
				_diasAvisoCriticoVencimentoCertificado = new DiasAvisoCriticoVencimentoCertificado(inteiro.Valor);
			}
			return this;
		}

		/// <summary>
		/// Plain-value setters assign unconditionally. Unlike the Tipo setters, passing null here
		/// does overwrite, and so clears, an earlier value.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarRazaoSocial(string razaoSocial)
		{
			_razaoSocial = razaoSocial;
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarContato(string contato)
		{
			_contato = contato;
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarSite(string site)
		{
			_site = site;
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarWhatsApp(string whatsApp)
		{
			_whatsApp = whatsApp;
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarReceberEmailDeSuporte(bool receberEmailDeSuporte)
		{
			_receberEmailDeSuporte = receberEmailDeSuporte;
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarBloquearAlteracaoCodigoInterno(bool bloquearAlteracaoCodigoInterno)
		{
			_bloquearAlteracaoCodigoInterno = bloquearAlteracaoCodigoInterno;
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarUtilizarMasterRemote(bool utilizarMasterRemote)
		{
			_utilizarMasterRemote = utilizarMasterRemote;
			return this;
		}

		/// <summary>
		/// Stores the caller's array reference as is, so a null argument replaces any earlier
		/// image.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarImagemFundo(byte[] imagemFundo)
		{
			_imagemFundo = imagemFundo;
			return this;
		}

		/// <summary>
		/// Any DateTime is accepted, including DateTime.MinValue.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarDataInicioEnvioArquivosBlocoX(DateTime dataInicioEnvioArquivosBlocoX)
		{
			_dataInicioEnvioArquivosBlocoX = dataInicioEnvioArquivosBlocoX;
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarCnpj(string cnpj)
		{
			_cnpj = cnpj;
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarMensagemRetornoSucessoEnvioSolicitacao(string mensagemRetornoSucessoEnvioSolicitacao)
		{
			_mensagemRetornoSucessoEnvioSolicitacao = mensagemRetornoSucessoEnvioSolicitacao;
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarEmail(string email)
		{
			_email = email;
			return this;
		}

		/// <summary>
		/// Keeps the caller's enumerable reference, not a copy, so a lazily evaluated sequence is
		/// not enumerated at this point.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarDiretorios(IEnumerable<string> diretorios)
		{
			_diretorios = diretorios;
			return this;
		}

		/// <summary>
		/// Stores the sequence reference the same way as SetarDiretorios. An empty or null sequence
		/// is passed on to Backup unchanged.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarHorarios(IEnumerable<HorarioBackup> horarios)
		{
			_horarios = horarios;
			return this;
		}

		/// <summary>
		/// No bounds check; zero or negative values reach Backup as given.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarDiasManterBackup(int diasManterBackup)
		{
			_diasManterBackup = diasManterBackup;
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarGerarBackupIniciarServidor(bool gerarBackupIniciarServidor)
		{
			_gerarBackupIniciarServidor = gerarBackupIniciarServidor;
			return this;
		}

		/// <summary>
		/// CTe contingency mode follows the ComboBox pattern. It is unrelated to the NFe and NFCe
		/// modes except that all three go to NFe.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarModalidadeContingenciaPadraoCTe(Tipo modalidadeContingenciaPadraoCTe)
		{
			ComboBox comboBox = modalidadeContingenciaPadraoCTe as ComboBox;
			if (!HelperObject.IsNull(comboBox))
			{
				_modalidadeContingenciaPadraoCTe = new ModalidadeContingenciaPadraoCTe(comboBox.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarLoginNfse(Tipo loginNfse)
		{
			Texto texto = loginNfse as Texto;
			if (!HelperObject.IsNull(texto))
			{
				_loginNfse = new LoginNfse((string)texto.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarNumeroAEDFe(Tipo numeroAEDFe)
		{
			Texto texto = numeroAEDFe as Texto;
			if (!HelperObject.IsNull(texto))
			{
				_numeroAEDFe = new NumeroAEDFe((string)texto.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarChavePrivadaNfseIssWeb(Tipo chavePrivadaNfseIssWeb)
		{
			Texto texto = chavePrivadaNfseIssWeb as Texto;
			if (!HelperObject.IsNull(texto))
			{
				_chavePrivadaNfseIssWeb = new ChavePrivadaNfseIssWeb((string)texto.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarUsuarioNfseIssWeb(Tipo usuarioNfseIssWeb)
		{
			Texto texto = usuarioNfseIssWeb as Texto;
			if (!HelperObject.IsNull(texto))
			{
				_usuarioNfseIssWeb = new UsuarioNfseIssWeb((string)texto.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarSenhaNfseIssWeb(Tipo senhaNfseIssWeb)
		{
			Senha senha = senhaNfseIssWeb as Senha;
			if (!HelperObject.IsNull(senha))
			{
				_senhaNfseIssWeb = new SenhaNfseIssWeb((string)senha.ValorDescifrado);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarSenhaNfse(Tipo senhaNfse)
		{
			Senha senha = senhaNfse as Senha;
			if (!HelperObject.IsNull(senha))
			{
				_senhaNfse = new SenhaNfse((string)senha.ValorDescifrado);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarUsuarioProxy(Tipo usuarioProxy)
		{
			Texto texto = usuarioProxy as Texto;
			if (!HelperObject.IsNull(texto))
			{
				_usuarioProxy = new UsuarioProxy((string)texto.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarSenhaProxy(Tipo senhaProxy)
		{
			Senha senha = senhaProxy as Senha;
			if (!HelperObject.IsNull(senha))
			{
				_senhaProxy = new SenhaProxy((string)senha.ValorDescifrado);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarEnderecoProxy(Tipo enderecoProxy)
		{
			Texto texto = enderecoProxy as Texto;
			if (!HelperObject.IsNull(texto))
			{
				_enderecoProxy = new EnderecoProxy((string)texto.Valor);
			}
			return this;
		}

		/// <summary>
		/// Port arrives as an Inteiro; a Texto holding digits would be skipped, not parsed.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarPortaProxy(Tipo portaProxy)
		{
			Inteiro inteiro = portaProxy as Inteiro;
			if (!HelperObject.IsNull(inteiro))
			{
				_portaProxy = new PortaProxy(inteiro.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarImagemPontoDeVenda1(byte[] imagemPontoDeVenda1)
		{
			_imagemPontoDeVenda1 = imagemPontoDeVenda1;
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarImagemPontoDeVenda2(byte[] imagemPontoDeVenda2)
		{
			_imagemPontoDeVenda2 = imagemPontoDeVenda2;
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarImagemPontoDeVenda3(byte[] imagemPontoDeVenda3)
		{
			_imagemPontoDeVenda3 = imagemPontoDeVenda3;
			return this;
		}

		/// <summary>
		/// Inteiro-based, going to Geral together with the three point-of-sale images.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarTempoParaTransicaoDaImagem(Tipo tempoParaTransicaoDaImagem)
		{
			Inteiro inteiro = tempoParaTransicaoDaImagem as Inteiro;
			if (!HelperObject.IsNull(inteiro))
			{
				_tempoParaTransicaoDaImagem = new TempoParaTransicaoDaImagem(inteiro.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarCodigoUsuario(Tipo codigoUsuario)
		{
			Texto texto = codigoUsuario as Texto;
			if (!HelperObject.IsNull(texto))
			{
				_codigoUsuario = new CodigoUsuario((string)texto.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarCodigoContribuinte(Tipo codigoContribuinte)
		{
			Texto texto = codigoContribuinte as Texto;
			if (!HelperObject.IsNull(texto))
			{
				_codigoContribuinte = new CodigoContribuinte((string)texto.Valor);
			}
			return this;
		}

		/// <summary>
		/// Sets the singular directory used by Catraca, not the Backup directory list.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarDiretorio(string diretorio)
		{
			_diretorio = diretorio;
			return this;
		}

		/// <summary>
		/// Reads a ComboBox but stores into _statusComandaAposRecolhimento, whose type is
		/// StatusComanda.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarStatusComandaAposRecolhimento(Tipo statusComandaAposRecolhimento)
		{
			ComboBox comboBox = statusComandaAposRecolhimento as ComboBox;
			if (!HelperObject.IsNull(comboBox))
			{
				_statusComandaAposRecolhimento = new StatusComanda(comboBox.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarGerarArquivosPreVenda(bool gerarArquivosPreVenda)
		{
			_gerarArquivosPreVenda = gerarArquivosPreVenda;
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarGerarArquivosMesaContaCliente(bool gerarArquivosMesaContaCliente)
		{
			_gerarArquivosMesaContaCliente = gerarArquivosMesaContaCliente;
			return this;
		}

		/// <summary>
		/// Boleano-based setters wrap boleano.Valor. If the setting is missing or of another
		/// subtype, the field stays null, not false.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarBackupArquivosDfe(Tipo backupArquivosDfe)
		{
			Boleano boleano = backupArquivosDfe as Boleano;
			if (!HelperObject.IsNull(boleano))
			{
				_backupArquivosDfe = new BackupArquivosDfe(boleano.Valor);
			}
			return this;
		}

		/// <summary>
		/// The NFe flags set by plain bool setters default to false when never called. By contrast,
		/// _transmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano comes from a Boleano and
		/// defaults to null.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarGerarNovosCodigosPagamentoNt2020006(bool gerarNovosCodigosPagamentoNt2020006)
		{
			_gerarNovosCodigosPagamentoNt2020006 = gerarNovosCodigosPagamentoNt2020006;
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarGerarQRVersao3Nt2025001(bool gerarQRVersao3Nt2025001)
		{
			_gerarQRVersao3Nt2025001 = gerarQRVersao3Nt2025001;
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarGerarCamposReferenteReformaTributariaConsumo(bool gerarCamposReferenteReformaTributariaConsumo)
		{
			_gerarCamposReferenteReformaTributariaConsumo = gerarCamposReferenteReformaTributariaConsumo;
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarEnviarEventosConciliacaoFinanceira(bool enviarEventosConciliacaoFinanceira)
		{
			_enviarEventosConciliacaoFinanceira = enviarEventosConciliacaoFinanceira;
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarTransmitirNfceEmContingenciaAutomaticamente(bool transmitirNfceEmContingenciaAutomaticamente)
		{
			_transmitirNfceEmContingenciaAutomaticamente = transmitirNfceEmContingenciaAutomaticamente;
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarPossuiCnc(bool possuiCnc)
		{
			_possuiCnc = possuiCnc;
			return this;
		}

		/// <summary>
		/// Wraps a Boleano into a domain type, unlike the neighbouring transmission flag
		/// _transmitirNfceEmContingenciaAutomaticamente, which is a plain bool.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarTransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano(Tipo transmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano)
		{
			Boleano boleano = transmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano as Boleano;
			if (!HelperObject.IsNull(boleano))
			{
				_transmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano = new TransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano(boleano.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarInscricaoSequencialNfseSiappa(Tipo inscricaoSequencialNfseSiappa)
		{
			Texto texto = inscricaoSequencialNfseSiappa as Texto;
			if (!HelperObject.IsNull(texto))
			{
				_inscricaoSequencialNfseSiappa = new InscricaoSequencialNfseSiappa((string)texto.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarSenhaNfseSiappa(Tipo senhaNfseSiappa)
		{
			Senha senha = senhaNfseSiappa as Senha;
			if (!HelperObject.IsNull(senha))
			{
				_senhaNfseSiappa = new SenhaNfseSiappa((string)senha.ValorDescifrado);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarArquivoAutorizacaoRps(Tipo arquivoAutorizacaoRps)
		{
			Texto texto = arquivoAutorizacaoRps as Texto;
			if (!HelperObject.IsNull(texto))
			{
				_arquivoAutorizacaoRps = new ArquivoAutorizacaoRps((string)texto.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarChaveAcesso(Tipo chaveAcesso)
		{
			Texto texto = chaveAcesso as Texto;
			if (!HelperObject.IsNull(texto))
			{
				_chaveAcesso = new ChaveAcesso((string)texto.Valor);
			}
			return this;
		}

		/// <summary>
		/// The three schedule setters store the full DateTime given, and nothing here strips the
		/// date part.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarHorarioAjustarQuantidadeReservada(DateTime horarioAjustarQuantidadeReservada)
		{
			_horarioAjustarQuantidadeReservada = horarioAjustarQuantidadeReservada;
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarSegundoHorarioAjustarQuantidadeReservada(DateTime segundoHorarioAjustarQuantidadeReservada)
		{
			_segundoHorarioAjustarQuantidadeReservada = segundoHorarioAjustarQuantidadeReservada;
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarTerceiroHorarioAjustarQuantidadeReservada(DateTime terceiroHorarioAjustarQuantidadeReservada)
		{
			_terceiroHorarioAjustarQuantidadeReservada = terceiroHorarioAjustarQuantidadeReservada;
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarExecutarAjustarQuantidadeReservada(bool executarAjustarQuantidadeReservada)
		{
			_executarAjustarQuantidadeReservada = executarAjustarQuantidadeReservada;
			return this;
		}

		/// <summary>
		/// The parameter is named tipoAmbiente, but this writes _tipoAmbienteNfse and leaves
		/// _tipoAmbiente, which only SetarTipoAmbiente sets, untouched.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarTipoAmbienteNfse(Tipo tipoAmbiente)
		{
			ComboBox comboBox = tipoAmbiente as ComboBox;
			if (!HelperObject.IsNull(comboBox))
			{
				_tipoAmbienteNfse = new TipoAmbienteNfse(comboBox.Valor);
			}
			return this;
		}

		public virtual GrupoConfiguracaoServidorFactory SetarRejeicoesParaTransmitirNfceEmContingenciaAutomaticamente(Tipo rejeicoesParaTransmitirNfceEmContingenciaAutomaticamente)
		{
			// Lista-based setter: the list's Valor is cast to non-generic IEnumerable before being
			// wrapped in ListaRejeicoes.
			Lista lista = rejeicoesParaTransmitirNfceEmContingenciaAutomaticamente as Lista;
			if (!HelperObject.IsNull(lista))
			{
				_rejeicoesParaTransmitirNfceEmContingenciaAutomaticamente = new ListaRejeicoes((IEnumerable)lista.Valor);
			}
			return this;
		}

		/// <summary>
		/// ComboBox-based like the other NFSe options. The result goes to NFe as its 38th
		/// constructor argument.
		/// </summary>
		public virtual GrupoConfiguracaoServidorFactory SetarTipoDescontoNfse(Tipo tipoDesconto)
		{
			ComboBox comboBox = tipoDesconto as ComboBox;
			if (!HelperObject.IsNull(comboBox))
			{
				_tipoDescontoNfse = new TipoDescontoNfse(comboBox.Valor);
			}
			return this;
		}

		/// <summary>
		/// Chooses the group by T's type name and builds it from the current fields, which stay as
		/// they are afterwards. For example, after SetarDiretorio("x") and
		/// SetarGerarArquivosPreVenda(true), Criar&lt;Catraca&gt;() matches "Catraca" and passes
		/// "x", the stored status (or null), true and the current _gerarArquivosMesaContaCliente.
		/// </summary>
		public virtual GrupoConfiguracaoServidor Criar<T>() where T : GrupoConfiguracaoServidor
		{
			// Type.Name is the simple name with no namespace, so matching ignores which namespace
			// T comes from. A generic T's name carries a backtick and arity suffix and so matches
			// no case.
			switch (typeof(T).Name)
			{
			// Geral receives the four proxy values, the three point-of-sale images and the image
			// transition time, in that order.
			case "Geral":
				// The "as T" yields null if the constructed object is not assignable to T.
				return new Geral(_usuarioProxy, _senhaProxy, _enderecoProxy, _portaProxy, _imagemPontoDeVenda1, _imagemPontoDeVenda2, _imagemPontoDeVenda3, _tempoParaTransicaoDaImagem) as T;
			case "Revenda":
				// Revenda receives twelve positional arguments, mostly strings and bools. Swapping
				// two strings, such as site and whatsApp, or two bools would still compile.
				return new Revenda(_razaoSocial, _contato, _email, _receberEmailDeSuporte, _site, _whatsApp, _imagemFundo, _dataInicioEnvioArquivosBlocoX, _cnpj, _mensagemRetornoSucessoEnvioSolicitacao, _bloquearAlteracaoCodigoInterno, _utilizarMasterRemote) as T;
			case "NFe":
				// NFe takes 40 positional arguments in a fixed order. Arguments 25 to 29 are five
				// consecutive bools, so a misordering there compiles but mixes up feature flags. A
				// new NFe setting needs a field, a setter and an argument in this exact position.
				return new NFe(_cscCodigoSegurancaContribuinteNFCe, _identificadorCSCNFCe, _modalidadeContingenciaPadraoNFCe, _tipoEmissaoNFCe, _tipoAmbiente, _certificadoDigitalNFeThumbPrint, _modalidadeContingenciaPadraoNfe, _tipoEmissaoNFe, _validadeCertificado, _tipoEmissaoCTe, _modalidadeContingenciaPadraoCTe, _tipoEmissaoMDFe, _tipoEnvioLoteNFe, _tipoEnvioLoteNFCe, _tipoEnvioLoteNFSe, _loginNfse, _senhaNfse, _pin, _numeroAEDFe, _codigoUsuario, _codigoContribuinte, _chavePrivadaNfseIssWeb, _usuarioNfseIssWeb, _senhaNfseIssWeb, _gerarNovosCodigosPagamentoNt2020006, _gerarQRVersao3Nt2025001, _gerarCamposReferenteReformaTributariaConsumo, _enviarEventosConciliacaoFinanceira, _transmitirNfceEmContingenciaAutomaticamente, _transmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano, _inscricaoSequencialNfseSiappa, _senhaNfseSiappa, _arquivoAutorizacaoRps, _chaveAcesso, _tipoAmbienteNfse, _possuiCnc, _rejeicoesParaTransmitirNfceEmContingenciaAutomaticamente, _tipoDescontoNfse, _diasAvisoVencimentoCertificado, _diasAvisoCriticoVencimentoCertificado);
			case "Backup":
				// Backup combines the plain directory list, schedule list, retention days and
				// startup flag with the Boleano-derived _backupArquivosDfe, which may be null.
				return new Backup(_diretorios, _horarios, _diasManterBackup, _gerarBackupIniciarServidor, _backupArquivosDfe);
			case "Catraca":
				// Catraca uses the singular _diretorio together with the stored comanda status and
				// the two file-generation flags.
				return new Catraca(_diretorio, _statusComandaAposRecolhimento, _gerarArquivosPreVenda, _gerarArquivosMesaContaCliente) as T;
			case "RotinaAutomatizada":
				// RotinaAutomatizada gets the enable flag and three times. Any time never set
				// arrives as DateTime.MinValue.
				return new RotinaAutomatizada(_executarAjustarQuantidadeReservada, _horarioAjustarQuantidadeReservada, _segundoHorarioAjustarQuantidadeReservada, _terceiroHorarioAjustarQuantidadeReservada) as T;
			default:
				// Any other type name, including other GrupoConfiguracaoServidor subclasses,
				// returns null instead of throwing, so callers must check the result.
				return null;
			}
		}
	}
}
