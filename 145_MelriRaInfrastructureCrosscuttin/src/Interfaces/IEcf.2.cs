/*
 * Declares the device contract IEcfFactory and a creator interface IEcfMarcaFactory whose CriarEcf
 * overloads return IEcf. It also declares small data-carrier interfaces that are passed into
 * IEcfFactory methods: IEcfProdutoServico into VenderCupomFiscal, IEcfMensagemPromocional lists
 * into both Encerrar methods, and IEcfRegistrarItemComprovanteNaoFiscal into
 * RegistrarItemComprovanteNaoFiscal. Many IEcfFactory operations return void, so what they produce
 * can reach a caller only through get-only properties, events or exceptions. No member encodes a
 * call order, so the sequence of configuration, communication and document calls is left to
 * implementations and callers.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces
{
    /// <summary>
    /// Properties with setters are the caller-supplied settings: CaminhoArquivos, the two
    /// CasasDecimais counts, ChavePrivada, IdAplicativo, Md5, SalvarDadosReducaoZ, Porta, TimeOut
    /// and both PodeEscrever flags. Every other property is get-only, so only the implementation
    /// controls its value.
    /// </summary>
    public interface IEcfFactory
    {
        /// <summary>
        /// Get-only means the list reference cannot be swapped, but IList still exposes Add, Remove
        /// and Clear. Callers can therefore change the contents unless the implementation returns a
        /// read-only list, and the same holds for the other IList properties here.
        /// </summary>
        IList<IEcfAliquota> Aliquotas { get; }
        string CaminhoArquivos { get; set; }
        /// <summary>
        /// Plain ints with no declared range, so the type does not reject zero or negative values;
        /// any validation belongs to implementations.
        /// </summary>
        int CasasDecimaisPrecoUnitario { get; set; }
        int CasasDecimaisQuantidade { get; set; }
        /// <summary>
        /// Get-only; IdentificarConsumidor is the one member that takes an IEcfConsumidor, and
        /// RemoverConsumidor takes no argument.
        /// </summary>
        IEcfConsumidor Consumidor { get; }
        bool ConsumidorIdentificado { get; }
        string ChavePrivada { get; set; }
        IList<IEcfComprovanteNaoFiscal> TotalizadoresNaoFiscais { get; }
        IEcfDadosReducaoZ DadosReducaoZ { get; }
        /// <summary>
        /// DataMovimento, DataHora and DataHoraSoftwareBasico are separate get-only values, while
        /// VerificarDataHora is the only method here that returns a DateTime directly.
        /// </summary>
        DateTime DataMovimento { get; }
        DateTime DataHora { get; }
        DateTime DataHoraSoftwareBasico { get; }
        IList<IEcfEspeciePagamento> EspeciesPagamento { get; }
        string IdAplicativo { get; set; }
        string LetraMf { get; }
        MarcaEcf Marca { get; }
        string Modelo { get; }
        string Md5 { get; set; }
        int NumeroEcf { get; }
        string NumeroFabricacao { get; }
        string NumeroFabricacaoArquivoAuxiliar { get; }
        int NumeroUsuario { get; }
        bool PermiteDescontoIss { get; }
        IList<IEcfRelatorioGerencial> RelatoriosGerenciais { get; }
        bool SalvarDadosReducaoZ { get; set; }
        decimal Subtotal { get; }
        string Tipo { get; }
        string VersaoSoftwareBasico { get; }
        bool DllsInstaladas { get; }
        /// <summary>
        /// Porta can be set directly, and ConfigurarPortaEcf also takes a port string, so two
        /// members accept the same kind of value; the contract does not say how they interact.
        /// </summary>
        string Porta { get; set; }
        int Coo { get; }
        int Ccf { get; }
        int Gnf { get; }
        int Grg { get; }
        int Ccd { get; }
        /// <summary>
        /// An int with no unit declared in the contract.
        /// </summary>
        int TimeOut { get; set; }
        string NomeArquivoAuxiliar { get; }

        /// <summary>
        /// These settable flags sit beside the parameterless void Escrever and Comparar methods
        /// below. Because those methods return nothing, any outcome can reach the caller only by
        /// exception, event or property.
        /// </summary>
        bool PodeEscreverNumeroFabricacaoArquivoAuxiliar { get; set; }
        bool PodeEscreverGrandeTotalArquivoAuxiliar { get; set; }
        bool SuportaCheque { get; }

        void ConfigurarQuebraDeLinhas();

        void ConfigurarPortaEcf(string porta);

        /// <summary>
        /// Every Carregar method is parameterless and void, so any data it obtains can surface only
        /// through the get-only properties, events such as DepoisCarregarDadosReducaoZEvent, or
        /// exceptions.
        /// </summary>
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

        /// <summary>
        /// Configurar, IniciarComunicacao and TerminarComunicacao are all parameterless and void.
        /// Nothing in the interface pairs IniciarComunicacao with TerminarComunicacao, so callers
        /// that need them paired must arrange it themselves, for instance with try/finally.
        /// </summary>
        void Configurar();

        void IniciarComunicacao();

        /// <summary>
        /// Returns IEnumerable rather than a list, which permits deferred evaluation; materialize
        /// it once, for example with ToList, if it will be enumerated more than once.
        /// </summary>
        IEnumerable<IEcfDadosReducaoZ> AtualizarDadosReducaoZ();

        void TerminarComunicacao();

        /// <summary>
        /// Each bool-returning Verificar method has a same-named BooleanEventArgs event below
        /// (LigadoEvent, TampaAbertaEvent, PoucoPapelEvent and so on), so an implementation can
        /// report a status both by return value and by event.
        /// </summary>
        bool VerificarEcfLigado();

        bool VerificarTampaAberta();

        bool VerificarPoucoPapel();

        bool VerificarFimPapel();

        bool VerificarReducaoZPendente();

        bool VerificarReducaoZEmitidaHoje();

        bool VerificarJornadaFiscalAberta();

        /// <summary>
        /// Returns nested EcfTipo types; DocumentoAbertoEvent and EstadoDocumentoAbertoEvent carry
        /// their own event-args types for the same two queries.
        /// </summary>
        EcfTipo.Documento VerificarDocumentoAberto();

        EcfTipo.EstadoDocumento VerificarEstadoDocumentoAberto();

        /// <summary>
        /// Unlike the other Verificar methods, these two return void, so a result can be observed
        /// only through events or exceptions.
        /// </summary>
        void VerificarEstadoGaveta();

        void VerificarRetiradaDoPapel();

        DateTime VerificarDataHora();

        /// <summary>
        /// Takes a decimal amount, while the variant below takes none;
        /// DepoisAbrirJornadaFiscalEvent is the only event declared for this step.
        /// </summary>
        void AbrirJornadaFiscal(decimal valorFundoDeCaixa);

        void AbrirJornadaFiscalAposReducaoZ();

        /// <summary>
        /// Returns an int, as do AbrirRelatorioGerencial and RetornarCer; the contract does not fix
        /// what the number means.
        /// </summary>
        int AbrirCupomFiscal();

        /// <summary>
        /// VenderCupomFiscal, LancarDescontoAcrescimoItemCupomFiscal, TotalizarCupomFiscal,
        /// EfetuarPagamentoCupomFiscal and EncerrarCupomFiscal each have an Antes/Depois event
        /// pair. Nothing in the interface stops them being called out of order, so any ordering
        /// rule lives in the implementation.
        /// </summary>
        void VenderCupomFiscal(IEcfProdutoServico produtoServico);

        void LancarDescontoAcrescimoItemCupomFiscal(IEcfDescontoAcrescimoItem descontoAcrescimoItem);

        void TotalizarCupomFiscal(IEcfDescontoAcrescimo descontoAcrescimo);

        void EfetuarPagamentoCupomFiscal(IEcfEspeciePagamento especiePagamento);

        /// <summary>
        /// As far as the type allows, the list may be null or empty; handling of either is up to
        /// the implementation, as it is for EncerrarComprovanteNaoFiscal.
        /// </summary>
        void EncerrarCupomFiscal(IList<IEcfMensagemPromocional> mensagem);

        void CancelarCupomFiscal();

        /// <summary>
        /// numeroItem is a plain int, and this declaration does not say whether numbering starts at
        /// 0 or 1.
        /// </summary>
        void CancelarItemCupomFiscal(int numeroItem);

        void AbrirComprovanteNaoFiscal();

        void RegistrarItemComprovanteNaoFiscal(IEcfRegistrarItemComprovanteNaoFiscal registrarItemComprovanteNaoFiscal);

        void TotalizarComprovanteNaoFiscal(IEcfDescontoAcrescimo descontoAcrescimo);

        void EfetuarPagamentoComprovanteNaoFiscal(IEcfEspeciePagamento especiePagamento);

        void EncerrarComprovanteNaoFiscal(IList<IEcfMensagemPromocional> mensagem);

        void CancelarComprovanteNaoFiscal();

        void CancelarItemComprovanteNaoFiscal(int numeroItem);

        void AbrirComprovanteCreditoDebito(IEcfComprovanteCreditoDebito comprovanteCreditoDebito);

        void FecharComprovanteCreditoDebito();

        void ImprimirComprovanteCreditoDebito(IList<string> linhas);

        void AvancarLinhasComprovanteCreditoDebito(int numeroLinhas);

        void EmitirLeituraX();

        void EmitirReducaoZ();

        void EmitirLeituraMemoriaFiscal(IEcfLeituraMemoriaFiscal ecfLeituraMemoriaFiscal);

        /// <summary>
        /// The Gerar methods return string, except GerarArquivoMemoriaTotal. That one is void, so
        /// it exposes its outcome only through DepoisGerarArquivoMemoriaTotalEvent or exceptions.
        /// </summary>
        string GerarArquivoMemoriaFiscal(IEcfArquivoMemoria ecfArquivoMemoriaFiscal);

        string GerarArquivoBinarioMemoriaFiscal(IEcfArquivoMemoria ecfArquivoMemoriaFiscal);

        string GerarArquivoMemoriaFitaDetalhe(IEcfArquivoMemoria ecfArquivoMemoriaFitaDetalhe);

        string GerarArquivoBinarioMemoriaFitaDetalhe(IEcfArquivoMemoria ecfArquivoMemoriaFitaDetalhe);

        void GerarArquivoMemoriaTotal(IEcfArquivoMemoria ecfArquivoMemoriaTotal);

        string GerarArquivoEspelhoMemoriaFitaDetalhe(IEcfArquivoMemoria ecfArquivoEspelhoMemoriaFitaDetalhe);

        /// <summary>
        /// Takes an int id and returns an int. ImprimirRelatorioGerencial and
        /// FecharRelatorioGerencial take no handle, so the implementation, not the caller, tracks
        /// any report that is open.
        /// </summary>
        int AbrirRelatorioGerencial(int id);

        void ImprimirRelatorioGerencial(IList<string> linhas);

        void ImprimirCodigoBarras(string informacao);

        void FecharRelatorioGerencial();

        void AvancarLinhasRelatorioGerencial(int numeroLinhas);

        int RetornarCer(int id);

        void EmitirSangria(decimal valor);

        void EmitirSuprimento(decimal valor);

        void CadastrarAliquota(Tributacao tipo, decimal percentual);

        void CadastrarEspeciePagamento(bool permiteVinculado, string descricao);

        /// <summary>
        /// When a call goes through IEcfFactory, the default entrada = true comes from this
        /// declaration at the call site. A different default on an implementing class's method
        /// therefore has no effect for such callers.
        /// </summary>
        void CadastrarTotalizadorNaoFiscal(string descricao, bool entrada = true);

        void CadastrarRelatorioGerencial(string descricao);

        void AcionarGaveta();

        void IdentificarConsumidor(IEcfConsumidor consumidor);

        void RemoverConsumidor();

        void ImprimirCheque(IEcfCheque cheque);

        void EscreverNumeroFabricacaoArquivoAuxiliar();

        void EscreverGrandeTotalArquivoAuxiliar();

        void CompararNumeroFabricacaoArquivoAuxiliar();

        void CompararGrandeTotalArquivoAuxiliar();

        /// <summary>
        /// Events are mostly declared in Antes/Depois pairs. Most Antes events are plain
        /// EventHandler with no data, while AntesEfetuarPagamentoCupomFiscalEvent and
        /// AntesEmitirReducaoZEvent carry typed args. With ordinary delegate invocation, an
        /// exception thrown by a handler propagates back into the code that raised the event.
        /// </summary>
        event EventHandler AntesInicializacaoEvent;
        event EventHandler DepoisInicializacaoEvent;
        event EventHandler AntesFinalizacaoEvent;
        event EventHandler DepoisFinalizacaoEvent;
        event EventHandler AntesVerificarEstadoEvent;
        event EventHandler DepoisVerificarEstadoEvent;
        event EventHandler<EcfDocumentoAbertoEventArgs> DocumentoAbertoEvent;
        /// <summary>
        /// The status events carry BooleanEventArgs and match the bool-returning Verificar methods
        /// by name.
        /// </summary>
        event EventHandler<BooleanEventArgs> LigadoEvent;
        event EventHandler<EcfErroEventArgs> ErroEvent;
        event EventHandler<EcfEstadoDocumentoAbertoEventArgs> EstadoDocumentoAbertoEvent;
        event EventHandler<BooleanEventArgs> FimPapelEvent;
        event EventHandler<BooleanEventArgs> GavetaAbertaEvent;
        event EventHandler<BooleanEventArgs> JornadaFiscalAbertaEvent;
        event EventHandler<BooleanEventArgs> PoucoPapelEvent;
        event EventHandler<BooleanEventArgs> ReducaoZEmitidaHojeEvent;
        event EventHandler<BooleanEventArgs> ReducaoZPendenteEvent;
        event EventHandler<BooleanEventArgs> TampaAbertaEvent;
        event EventHandler<DataHoraEventArgs> DataHoraEvent;
        event EventHandler<EcfDepoisAbrirJornadaFiscalEventArgs> DepoisAbrirJornadaFiscalEvent;
        event EventHandler AntesAbrirCupomFiscalEvent;
        event EventHandler<EcfDepoisAbrirCupomFiscalEventArgs> DepoisAbrirCupomFiscalEvent;
        event EventHandler AntesVenderCupomFiscalEvent;
        event EventHandler<EcfDepoisVenderCupomFiscalEventArgs> DepoisVenderCupomFiscalEvent;
        event EventHandler AntesLancarDescontoAcrescimoItemCupomFiscalEvent;
        event EventHandler<EcfDepoisLancarDescontoAcrescimoItemCupomFiscalEventArgs> DepoisLancarDescontoAcrescimoItemCupomFiscalEvent;
        event EventHandler AntesTotalizarCupomFiscalEvent;
        event EventHandler<EcfDepoisTotalizarCupomFiscalEventArgs> DepoisTotalizarCupomFiscalEvent;
        event EventHandler<EcfAntesEfetuarPagamentoCupomFiscalEventArgs> AntesEfetuarPagamentoCupomFiscalEvent;
        event EventHandler<EcfDepoisEfetuarPagamentoCupomFiscalEventArgs> DepoisEfetuarPagamentoCupomFiscalEvent;
        event EventHandler AntesEncerrarCupomFiscalEvent;
        event EventHandler<EcfDepoisEncerrarCupomFiscalEventArgs> DepoisEncerrarCupomFiscalEvent;
        event EventHandler AntesCancelarCupomFiscalEvent;
        event EventHandler<EcfDepoisCancelarCupomFiscalEventArgs> DepoisCancelarCupomFiscalEvent;
        event EventHandler AntesCancelarItemCupomFiscalEvent;
        event EventHandler<EcfDepoisCancelarItemCupomFiscalEventArgs> DepoisCancelarItemCupomFiscalEvent;
        event EventHandler AntesAbrirComprovanteNaoFiscalEvent;
        event EventHandler<EcfDepoisAbrirComprovanteNaoFiscalEventArgs> DepoisAbrirComprovanteNaoFiscalEvent;
        event EventHandler AntesRegistrarItemComprovanteNaoFiscalEvent;
        event EventHandler<EcfDepoisRegistrarItemComprovanteNaoFiscalEventArgs> DepoisRegistrarItemComprovanteNaoFiscalEvent;
        event EventHandler AntesTotalizarComprovanteNaoFiscalEvent;
        event EventHandler<EcfDepoisTotalizarComprovanteNaoFiscalEventArgs> DepoisTotalizarComprovanteNaoFiscalEvent;
        event EventHandler AntesEfetuarPagamentoComprovanteNaoFiscalEvent;
        event EventHandler<EcfDepoisEfetuarPagamentoComprovanteNaoFiscalEventArgs> DepoisEfetuarPagamentoComprovanteNaoFiscalEvent;
        event EventHandler AntesEncerrarComprovanteNaoFiscalEvent;
        event EventHandler<EcfDepoisEncerrarComprovanteNaoFiscalEventArgs> DepoisEncerrarComprovanteNaoFiscalEvent;
        event EventHandler AntesCancelarComprovanteNaoFiscalEvent;
        event EventHandler<EcfDepoisCancelarComprovanteNaoFiscalEventArgs> DepoisCancelarComprovanteNaoFiscalEvent;
        event EventHandler AntesCancelarItemComprovanteNaoFiscalEvent;
        event EventHandler<EcfDepoisCancelarItemComprovanteNaoFiscalEventArgs> DepoisCancelarItemComprovanteNaoFiscalEvent;
        event EventHandler AntesAbrirComprovanteCreditoDebitoEvent;
        event EventHandler<EcfDepoisAbrirComprovanteCreditoDebitoEventArgs> DepoisAbrirComprovanteCreditoDebitoEvent;
        event EventHandler AntesImprimirComprovanteCreditoDebitoEvent;
        event EventHandler DepoisImprimirComprovanteCreditoDebitoEvent;
        event EventHandler AntesFecharComprovanteCreditoDebitoEvent;
        /// <summary>
        /// This event and DepoisFecharRelatorioGerencialEvent both carry DataHoraEventArgs rather
        /// than a dedicated args type.
        /// </summary>
        event EventHandler<DataHoraEventArgs> DepoisFecharComprovanteCreditoDebitoEvent;
        event EventHandler AntesEmitirLeituraXEvent;
        event EventHandler<EcfDepoisEmitirLeituraXEventArgs> DepoisEmitirLeituraXEvent;
        event EventHandler<EcfAntesEmitirReducaoZEventArgs> AntesEmitirReducaoZEvent;
        event EventHandler<EcfDepoisEmitirReducaoZEventArgs> DepoisEmitirReducaoZEvent;
        event EventHandler AntesEmitirLeituraMemoriaFiscalEvent;
        event EventHandler<EcfDepoisEmitirLeituraMemoriaFiscalEventArgs> DepoisEmitirLeituraMemoriaFiscalEvent;
        event EventHandler AntesGerarArquivoMemoriaFiscalEvent;
        event EventHandler<EcfDepoisGerarArquivoMemoriaFiscalEventArgs> DepoisGerarArquivoMemoriaFiscalEvent;
        event EventHandler AntesGerarArquivoMemoriaFitaDetalheEvent;
        event EventHandler<EcfDepoisGerarArquivoMemoriaFitaDetalheEventArgs> DepoisGerarArquivoMemoriaFitaDetalheEvent;
        event EventHandler AntesGerarArquivoMemoriaTotalEvent;
        event EventHandler<EcfDepoisGerarArquivoMemoriaTotalEventArgs> DepoisGerarArquivoMemoriaTotalEvent;
        event EventHandler AntesGerarArquivoEspelhoMemoriaFitaDetalheEvent;
        event EventHandler<EcfDepoisGerarArquivoEspelhoMemoriaFitaDetalheEventArgs> DepoisGerarArquivoEspelhoMemoriaFitaDetalheEvent;
        /// <summary>
        /// Declared without an Antes counterpart, as is DepoisCarregarDadosReducaoZEvent below.
        /// </summary>
        event EventHandler<EcfDepoisGerarArquivoBinarioMemoriaFitaDetalheEventArgs> DepoisGerarArquivoBinarioMemoriaFitaDetalheEvent;
        event EventHandler<EcfDepoisCarregarDadosReducaoZEventArgs> DepoisCarregarDadosReducaoZEvent;
        event EventHandler AntesAbrirRelatorioGerencialEvent;
        event EventHandler<EcfDepoisAbrirRelatorioGerencialEventArgs> DepoisAbrirRelatorioGerencialEvent;
        event EventHandler AntesImprimirRelatorioGerencialEvent;
        event EventHandler DepoisImprimirRelatorioGerencialEvent;
        event EventHandler AntesFecharRelatorioGerencialEvent;
        event EventHandler<DataHoraEventArgs> DepoisFecharRelatorioGerencialEvent;
        event EventHandler AntesEmitirSangriaEvent;
        event EventHandler<EcfDepoisEmitirSangriaEventArgs> DepoisEmitirSangriaEvent;
        event EventHandler AntesEmitirSuprimentoEvent;
        event EventHandler<EcfDepoisEmitirSuprimentoEventArgs> DepoisEmitirSuprimentoEvent;
        event EventHandler AntesAcionarGavetaEvent;
        event EventHandler DepoisAcionarGavetaEvent;
        event EventHandler AntesCadastrarAliquotaEvent;
        event EventHandler DepoisCadastrarAliquotaEvent;
        event EventHandler AntesCadastrarEspeciePagamentoEvent;
        event EventHandler DepoisCadastrarEspeciePagamentoEvent;
        event EventHandler AntesCadastrarTotalizadorNaoFiscalEvent;
        event EventHandler DepoisCadastrarTotalizadorNaoFiscalEvent;
        event EventHandler AntesCadastrarRelatorioGerencialEvent;
        event EventHandler DepoisCadastrarRelatorioGerencialEvent;
    }

    /// <summary>
    /// Its CriarEcf overloads return IEcf, not IEcfFactory; the parameterless overload leaves the
    /// choice of model to the implementation.
    /// </summary>
    public interface IEcfMarcaFactory
    {
        IEcf CriarEcf();
        IEcf CriarEcf(ModeloEcf modelo);
    }

    /// <summary>
    /// Mutable data carrier passed to VenderCupomFiscal. Decimal carries its own scale, so nothing
    /// here limits Quantidade and PrecoUnitario to the CasasDecimais counts set on IEcfFactory.
    /// </summary>
    public interface IEcfProdutoServico
    {
        Tributacao TipoTributacao { get; set; }
        decimal PercentualAliquota { get; set; }
        decimal Quantidade { get; set; }
        decimal PrecoUnitario { get; set; }
        string Codigo { get; set; }
        string UnidadeMedida { get; set; }
        string Descricao { get; set; }
        bool Arredondar { get; set; }
    }

    /// <summary>
    /// Carries both an int Id and a string Indice; AbrirRelatorioGerencial and RetornarCer take an
    /// int id.
    /// </summary>
    public interface IEcfRelatorioGerencial
    {
        int Id { get; set; }
        string Indice { get; set; }
        string Descricao { get; set; }
        int Contador { get; set; }
        bool CompartilhadoMfd { get; set; }
    }

    /// <summary>
    /// Only Impressa is settable; DataAtual, NomeArquivo and Valido are get-only, so the
    /// implementation fixes them.
    /// </summary>
    public interface IEcfLeituraMemoriaFiscal
    {
        DateTime DataAtual { get; }
        bool Impressa { get; set; }
        string NomeArquivo { get; }
        bool Valido { get; }
    }

    /// <summary>
    /// Passed in lists to EncerrarCupomFiscal and EncerrarComprovanteNaoFiscal, and each entry
    /// carries its own Negrito and QuebrarLinha flags.
    /// </summary>
    public interface IEcfMensagemPromocional
    {
        string Texto { get; set; }
        bool Negrito { get; set; }
        bool QuebrarLinha { get; set; }
    }

    /// <summary>
    /// ValorDescontoAcrescimo is a plain decimal separate from the EcfTipo.DescontoAcrescimo field,
    /// so the types alone do not tie a zero amount to any particular DescontoAcrescimo value.
    /// </summary>
    public interface IEcfRegistrarItemComprovanteNaoFiscal
    {
        string Descricao { get; set; }
        decimal Valor { get; set; }
        EcfTipo.DescontoAcrescimo DescontoAcrescimo { get; set; }
        decimal ValorDescontoAcrescimo { get; set; }
    }
}
