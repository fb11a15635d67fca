/*
 * Declares the contract for a fiscal printer driver: device state and counters exposed as
 * properties, most of them read-only, and void commands that open, fill, pay and close fiscal and
 * non-fiscal documents or reload that state. Reading-memory and file-generation members return
 * strings instead. In the shown Bematech driver, a Carregar method (CarregarPermissaoDescontoIss)
 * writes the matching read-only property (PermiteDescontoIss), and each native return code is
 * passed to TratarRetornoDoComando.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using MelriRa.Infrastructure.Crosscutting.Model.EnvioArquivoPafEcf;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces
{
	public interface IEcf
	{
		/// <summary>
		/// Has the same shape as INotifyPropertyChanged's event, but IEcf does not extend that
		/// interface. Code that binds through INotifyPropertyChanged therefore will not see it
		/// unless the implementing class also declares that interface.
		/// </summary>
		event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Evento acionado depois da impressão da leitura X automática quando abrindo jornada fiscal.
		/// </summary>
		event EventHandler<EcfDepoisEmitirLeituraXEventArgs> EmitiuLeituraXAberturaJornadaFiscalEvent;

		/// <summary>
		/// The property has no setter, but a List is mutable, so any holder of the reference can
		/// add or remove rates. The same goes for the other List properties here.
		/// </summary>
		List<IEcfAliquota> Aliquotas { get; }

		/// <summary>
		/// This is one of the few settable members, along with the decimal-place counts,
		/// ChavePrivada, IdAplicativo, Md5, SalvarDadosReducaoZ, Porta and TimeOut. All other state
		/// is read-only through IEcf.
		/// </summary>
		string CaminhoArquivos { get; set; }

		int CasasDecimaisPrecoUnitario { get; set; }

		int CasasDecimaisQuantidade { get; set; }

		int Ccf { get; }

		int Ccd { get; }

		List<IEcfComprovanteNaoFiscal> TotalizadoresNaoFiscais { get; }

		int Coo { get; }

		int Cro { get; }

		int Crz { get; }

		string ChavePrivada { get; set; }

		IEcfDadosReducaoZ DadosReducaoZ { get; }

		DateTime DataHora { get; }

		DateTime DataHoraSoftwareBasico { get; }

		DateTime DataMovimento { get; }

		EcfTipo.Documento DocumentoAberto { get; }

		EcfTipo.EstadoDocumento EstadoDocumentoAberto { get; }

		List<IEcfEspeciePagamento> EspeciesPagamento { get; }

		bool FimPapel { get; }

		bool GavetaAberta { get; }

		bool AguardandoRetiradaDoPapel { get; }

		decimal GrandeTotal { get; }

		int Gnf { get; }

		int Grg { get; }

		string IdAplicativo { get; set; }

		bool JornadaFiscalAberta { get; }

		string LetraMf { get; }

		bool Ligado { get; }

		MarcaEcf Marca { get; }

		string Modelo { get; }

		string Md5 { get; set; }

		string NomeArquivoReducaoZ { get; }

		int NumeroEcf { get; }

		string NumeroFabricacao { get; }

		int NumeroUltimoItem { get; }

		int NumeroUsuario { get; }

		/// <summary>
		/// Read-only through IEcf. The shown driver assigns it inside CarregarPermissaoDescontoIss,
		/// and EcfDefault also exposes a setter that BematechMp7000.DefinirPermiteDescontoIss uses.
		/// </summary>
		bool PermiteDescontoIss { get; }

		bool PoucoPapel { get; }

		bool ReducaoZEmitidaHoje { get; }

		bool ReducaoZPendente { get; }

		List<IEcfRelatorioGerencial> RelatoriosGerenciais { get; }

		decimal Saldo { get; }

		bool SalvarDadosReducaoZ { get; set; }

		decimal Subtotal { get; }

		bool TampaAberta { get; }

		string Tipo { get; }

		decimal TrocoDocumentoAtual { get; }

		decimal ValorAcrescimosIcms { get; }

		decimal ValorAcrescimosIss { get; }

		decimal ValorAcrescimosNf { get; }

		decimal ValorCancelamentosIcms { get; }

		decimal ValorCancelamentosIss { get; }

		decimal ValorCancelamentosNf { get; }

		decimal ValorDescontosIcms { get; }

		decimal ValorDescontosIss { get; }

		decimal ValorDescontosNf { get; }

		decimal ValorLiquidoItem { get; }

		decimal VendaBruta { get; }

		string VersaoSoftwareBasico { get; }

		bool DllsInstaladas { get; }

		/// <summary>
		/// The port can be given either by this setter or by ConfigurarPortaEcf(string). The
		/// interface does not say whether the two must agree.
		/// </summary>
		string Porta { get; set; }

		int TimeOut { get; set; }

		int NumeroColunas { get; }

		int TamanhoMaximoMensagemPromocional { get; }

		/// <summary>
		/// Read-only capability flag declared next to ImprimirCheque. The interface itself does not
		/// tie the two together.
		/// </summary>
		bool SuportaCheque { get; }

		string CaracterInicioNegrito { get; }

		string CaracterFimNegrito { get; }

		/// <summary>
		/// The Configurar and Carregar methods take no arguments and return nothing. Their effect
		/// can only be seen through properties, as in the shown CarregarPermissaoDescontoIss, which
		/// writes PermiteDescontoIss.
		/// </summary>
		void ConfigurarQuebraDeLinhas();

		void ConfigurarPortaEcf(string porta);

		void CarregarAliquotas();

		void CarregarDadosSoftwareBasico();

		void CarregarEspeciesPagamento();

		void CarregarMarca();

		void CarregarModelo();

		void CarregarNumeroEcf();

		void CarregarNumeroFabricacao();

		void CarregarNumeroUsuario();

		void CarregarPermissaoDescontoIss();

		void CarregarRelatoriosGerenciais();

		void CarregarTipo();

		void CarregarTotalizadoresNaoFiscais();

		void CarregarDadosUltimaReducaoZ();

		void ConfigurarCaminhoArquivos();

		void ConfigurarIdAplicativo();

		void ConfigurarMd5();

		/// <summary>
		/// Declared as a pair with TerminarComunicacao. Nothing in the interface enforces calling
		/// them in order.
		/// </summary>
		void IniciarComunicacao();

		/// <summary>
		/// Returns IEnumerable rather than a list, so a caller that walks the result twice should
		/// not assume it is a materialized collection.
		/// </summary>
		IEnumerable<IEcfDadosReducaoZ> AtualizarDadosReducaoZ();

		void TerminarComunicacao();

		/// <summary>
		/// The Verificar methods are void and take no arguments. Their results appear through the
		/// matching read-only state properties, such as DataHora or GavetaAberta.
		/// </summary>
		void VerificarDataHora();

		void VerificarDocumentoAberto();

		void VerificarEcfLigado();

		void VerificarEstadoDocumentoAberto();

		void VerificarEstadoGaveta();

		void VerificarRetiradaDoPapel();

		void VerificarJornadaFiscalAberta();

		void VerificarPoucoPapel();

		void VerificarFimPapel();

		void VerificarTampaAberta();

		void VerificarReducaoZEmitidaHoje();

		void VerificarReducaoZPendente();

		void AbrirJornadaFiscal(decimal valorFundoDeCaixa);

		void AbrirJornadaFiscalAposReducaoZ();

		/// <summary>
		/// Overloaded with a version that takes an IEcfConsumidor. The non-fiscal receipt opening
		/// at AbrirComprovanteNaoFiscal follows the same pattern.
		/// </summary>
		void AbrirCupomFiscal();

		void AbrirCupomFiscal(IEcfConsumidor consumidor);

		void CancelarCupomFiscal();

		/// <summary>
		/// The item number is an int chosen by the caller. NumeroUltimoItem exposes the latest
		/// number for reference.
		/// </summary>
		void CancelarItemCupomFiscal(int numeroItem);

		void EfetuarPagamentoCupomFiscal(IEcfEspeciePagamento especiePagamento);

		/// <summary>
		/// Takes a list of promotional messages. TamanhoMaximoMensagemPromocional is declared
		/// separately, and no limit appears in the signature.
		/// </summary>
		void EncerrarCupomFiscal(IList<IEcfMensagemPromocional> mensagem);

		void IdentificarConsumidor(IEcfConsumidor consumidor);

		void LancarDescontoAcrescimoItemCupomFiscal(IEcfDescontoAcrescimoItem descontoAcrescimoItem);

		void TotalizarCupomFiscal(IEcfDescontoAcrescimo descontoAcrescimo);

		void VenderItemCupomFiscal(IEcfProdutoServico produtoServico);

		void AbrirComprovanteNaoFiscal();

		void AbrirComprovanteNaoFiscal(IEcfConsumidor consumidor);

		void CancelarComprovanteNaoFiscal();

		void CancelarItemComprovanteNaoFiscal(int numeroItem);

		void EfetuarPagamentoComprovanteNaoFiscal(IEcfEspeciePagamento especiePagamento);

		void EncerrarComprovanteNaoFiscal(IList<IEcfMensagemPromocional> mensagem);

		void RegistrarItemComprovanteNaoFiscal(IEcfRegistrarItemComprovanteNaoFiscal registrarItemComprovanteNaoFiscal);

		void TotalizarComprovanteNaoFiscal(IEcfDescontoAcrescimo descontoAcrescimo);

		void AbrirComprovanteCreditoDebito(IEcfComprovanteCreditoDebito comprovanteCreditoDebito);

		void FecharComprovanteCreditoDebito();

		void ImprimirComprovanteCreditoDebito(IList<string> linhas);

		void AvancarLinhasComprovanteCreditoDebito(int numeroLinhas);

		void EmitirLeituraX();

		void EmitirReducaoZ();

		void ProcessarDadosUltimaReducaoZ();

		void SalvarDadosUltimaReducaoZ();

		/// <summary>
		/// Unlike most commands, the reading and file-generation members return a string, each
		/// taking a memory descriptor whose Valido flag the implementation can check.
		/// </summary>
		string EmitirLeituraMemoriaFiscalCrz(IEcfLeituraMemoriaFiscal ecfLeituraMemoriaFiscal);

		string EmitirLeituraMemoriaFiscalData(IEcfLeituraMemoriaFiscal ecfLeituraMemoriaFiscal);

		string GerarArquivoMemoriaFiscalCrz(IEcfArquivoMemoria ecfArquivoMemoriaFiscal);

		string GerarArquivoMemoriaFiscalCoo(IEcfArquivoMemoria ecfArquivoMemoriaFiscal);

		string GerarArquivoMemoriaFiscalData(IEcfArquivoMemoria ecfArquivoMemoriaFiscal);

		string GerarArquivoBinarioMemoriaFiscalData(IEcfArquivoMemoria ecfArquivoMemoriaFiscal);

		string GerarArquivoMemoriaFitaDetalhe();

		string GerarArquivoMemoriaFitaDetalheCoo(IEcfArquivoMemoria ecfArquivoMemoriaFitaDetalhe);

		string GerarArquivoMemoriaFitaDetalheData(IEcfArquivoMemoria ecfArquivoMemoriaFitaDetalhe);

		string GerarArquivoBinarioMemoriaFitaDetalheData(IEcfArquivoMemoria ecfArquivoMemoriaFitaDetalhe);

		string GerarArquivoMemoriaTotalCoo(IEcfArquivoMemoria ecfArquivoMemoriaTotal);

		string GerarArquivoMemoriaTotalData(IEcfArquivoMemoria ecfArquivoMemoriaTotal);

		string GerarArquivoEspelhoMemoriaFitaDetalheCoo(IEcfArquivoMemoria ecfArquivoMemoriaEspelhoFitaDetalhe);

		string GerarArquivoEspelhoMemoriaFitaDetalheData(IEcfArquivoMemoria ecfArquivoMemoriaEspelhoFitaDetalhe);

		void AbrirRelatorioGerencial(int id);

		void FecharRelatorioGerencial();

		void ImprimirRelatorioGerencial(IList<string> linhas);

		void ImprimirCodigoBarras(string informacao);

		void AvancarLinhasRelatorioGerencial(int numeroLinhas);

		void EmitirSangria(decimal valor);

		void EmitirSuprimento(decimal valor);

		void AcionarGaveta();

		void CadastrarAliquota(Tributacao tipo, decimal percentual);

		void CadastrarEspeciePagamento(bool permiteVinculado, string descricao);

		void CadastrarRelatorioGerencial(string descricao);

		/// <summary>
		/// The default entrada = true is compiled into each call site, so changing it here does not
		/// affect callers until they are rebuilt.
		/// </summary>
		void CadastrarTotalizadorNaoFiscal(string descricao, bool entrada = true);

		/// <summary>
		/// Maps an id to an int counter. The id range is not fixed by the signature.
		/// </summary>
		int RetornarCer(int id);

		int RetornarCon(int id);

		void RetornarUltimoErro(int codigoErro);

		/// <summary>
		/// The shown drivers pass raw native return codes here right after each device call.
		/// </summary>
		void TratarRetornoDoComando(int codigoRetorno);

		void TratarUltimoAviso(int codigoAviso);

		void ImprimirCheque(IEcfCheque cheque);
	}
}
