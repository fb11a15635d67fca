/*
 * Gathers every per-terminal setting into one mutable object: device settings as nested objects,
 * feature switches as bools, and three file-generation blocks (scale, lookup terminal, labels).
 * Each block has an output folder, a target kind, a price-table id and name, a last-run time and a
 * failure counter; the scale and label blocks also have a department. Callers read the public
 * getters and change values only through the Setar methods, each of which assigns one property and
 * returns the same instance, so a whole update can be chained before saving. Every stored property
 * is a data member, so data-contract serialization can read and rebuild it, protected setters
 * included. IpValido and the two Obter methods are worked out on read and are not stored.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ProgramasAplicativosFiscais;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Settings of one client terminal, kept in ConfiguracaoClient.xml beside the program: the server
    /// address, the devices attached to this terminal and what it generates on its own. Each Setar
    /// method changes this instance and returns it; saving is left to IConfiguracaoClientService.
    /// </summary>
    [DataContract]
    public class ConfiguracaoClient
    {
        /// <summary>
        /// Leaves every property at its default: null objects and strings, false flags, zero
        /// counters, DateTime.MinValue dates and a null ModoFuncionamentoPaf, so IpValido is false
        /// until SetarIp is called.
        /// </summary>
        public ConfiguracaoClient()
        {
        }

        /// <summary>
        /// Stores the address as given, with no trimming or checking; a blank value still leaves
        /// IpValido false.
        /// </summary>
        public ConfiguracaoClient(string ip)
        {
            Ip = ip;
        }

        /// <summary>
        /// IpValido treats null, empty or whitespace here as no server configured.
        /// </summary>
        [DataMember]
        public string Ip { get; protected set; }

        [DataMember]
        public string IdEmpresaLocal { get; protected set; }

        /// <summary>
        /// Each device setting from here on is a nested object that stays null until its Setar
        /// method is called, so readers must check for null before using it.
        /// </summary>
        [DataMember]
        public ConfiguracaoEcf Ecf { get; protected set; }

        [DataMember]
        public ConfiguracaoTef Tef { get; protected set; }

        /// <summary>
        /// Four properties share ConfiguracaoImpressoraNaoFiscal and each has its own setter;
        /// passing the same instance to two of them makes both properties refer to one object.
        /// </summary>
        [DataMember]
        public ConfiguracaoImpressoraNaoFiscal ImpressoraNaoFiscal { get; protected set; }

        [DataMember]
        public ConfiguracaoImpressoraNaoFiscal ImpressoraNaoFiscalDanfeNfe { get; protected set; }

        [DataMember]
        public ConfiguracaoImpressoraNaoFiscal ImpressoraNaoFiscalEtiqueta { get; protected set; }

        [DataMember]
        public ConfiguracaoImpressoraNaoFiscal ImpressoraNaoFiscalOutrosImpressos { get; protected set; }

        [DataMember]
        public ConfiguracaoImpressoraCheque ImpressoraCheque { get; protected set; }

        [DataMember]
        public ConfiguracaoLeitorSerial LeitorSerial { get; protected set; }

        [DataMember]
        public ConfiguracaoLeitorBiometrico LeitorBiometrico { get; protected set; }

        /// <summary>
        /// Filled by SetarGravadorCartao, whose name differs from this property's.
        /// </summary>
        [DataMember]
        public ConfiguracaoLeitorCartao LeitorCartao { get; protected set; }

        [DataMember]
        public ConfiguracaoDisplay Display { get; protected set; }

        /// <summary>
        /// BalancaConfigurada on the nested object reports whether a serial port was set, so a
        /// non-null Balanca alone does not mean a usable scale.
        /// </summary>
        [DataMember]
        public ConfiguracaoBalanca Balanca { get; protected set; }

        [DataMember]
        public ConfiguracaoMFe Mfe { get; protected set; }

        [DataMember]
        public ConfiguracaoSat Sat { get; protected set; }

        [DataMember]
        public ConfiguracaoPosto Posto { get; protected set; }

        [DataMember]
        public ConfiguracaoFarmacia Farmacia { get; protected set; }

        /// <summary>
        /// Filled by SetarTocarSomAlerta.
        /// </summary>
        [DataMember]
        public ConfiguracaoSomAlerta SomAlerta { get; protected set; }

        [DataMember]
        public ConfiguracaoTamanhoBobina TamanhoBobina { get; protected set; }

        [DataMember]
        public ConfiguracaoTerminalPos TerminalPos { get; protected set; }

        [DataMember]
        public ConfiguracaoWhatsApp WhatsApp { get; protected set; }

        [DataMember]
        public ConfiguracaoScanntech Scanntech { get; protected set; }

        [DataMember]
        public ConfiguracaoAutoatendimento ConfiguracaoAutoatendimento { get; protected set; }

        /// <summary>
        /// The two cost-centre properties share one type but are independent; the point-of-sale one
        /// and the local-exit one each need their own setter call.
        /// </summary>
        [DataMember]
        public ConfiguracaoCentroCustoLocal ConfiguracaoCentroCustoPontoDeVenda { get; protected set; }

        [DataMember]
        public ConfiguracaoCentroCustoLocal ConfiguracaoCentroCustoSaidaLocal { get; protected set; }

        /// <summary>
        /// The chart-of-accounts settings are split the same way: one for point of sale, one for
        /// local exits.
        /// </summary>
        [DataMember]
        public ConfiguracaoPlanoContaLocal ConfiguracaoPlanoContaPontoDeVenda { get; protected set; }

        [DataMember]
        public ConfiguracaoPlanoContaLocal ConfiguracaoPlanoContaSaidaLocal { get; protected set; }

        [DataMember]
        public ConfiguracaoDepartamentoVenda ConfiguracaoDepartamentoVenda { get; protected set; }

        [DataMember]
        public ImpressaoMobile ImpressaoMobile { get; protected set; }

        [DataMember]
        public ImpressaoMobile ImpressaoRestaurante { get; protected set; }

        /// <summary>
        /// Nullable, so null means no mode has been chosen, which is not the same as the enum's
        /// default value.
        /// </summary>
        [DataMember]
        public ModoFuncionamento? ModoFuncionamentoPaf { get; protected set; }

        /// <summary>
        /// Kept as free text, unlike ModoFuncionamentoPaf; the class does not convert between the
        /// two.
        /// </summary>
        [DataMember]
        public string UltimoModoFuncionamento { get; protected set; }

        /// <summary>
        /// These switches are false on a new instance and whenever the stored data leaves them out.
        /// </summary>
        [DataMember]
        public bool ImprimirComprovanteAbastecimento { get; protected set; }

        [DataMember]
        public bool AtualizarMapaMesasContasAbertasAutomaticamente { get; protected set; }

        [DataMember]
        public bool AbrirPontoDeVendaAoLogar { get; protected set; }

        [DataMember]
        public bool AbrirAutoatendimentoBalancaAoLogar { get; protected set; }

        [DataMember]
        public bool AbrirImportacaoMesaContaAoFinalizarDocumentoFiscal { get; protected set; }

        [DataMember]
        public bool EsconderTecladoTouchScreen { get; protected set; }

        [DataMember]
        public bool RestauranteSolicitaDelivery { get; protected set; }

        [DataMember]
        public bool RestauranteImprimirDemonstrativoConsumo { get; protected set; }

        [DataMember]
        public bool RestauranteImprimirAmbienteProducaoPainelPedido { get; protected set; }

        /// <summary>
        /// Null or empty here makes ObterDiretorioBackup fall back to a Backup folder under the
        /// program's base directory, so read it through that method rather than directly.
        /// </summary>
        [DataMember]
        public string DiretorioBackup { get; protected set; }

        /// <summary>
        /// May be null; ObterDiretorioImagemTelaInicialBuffet turns that into an empty string.
        /// </summary>
        [DataMember]
        public string DiretorioImagemTelaInicialBuffet { get; protected set; }

        [DataMember]
        public bool GerarRelatoriosAutomaticamenteNesteTerminal { get; protected set; }

        [DataMember]
        public bool GerarArquivosFiscaisAutomaticamenteNesteTerminal { get; protected set; }

        /// <summary>
        /// Scale-file block: a switch, the output folder, the scale kind, the department, the
        /// packing-date flag, the price table and the record of the last run.
        /// </summary>
        [DataMember]
        public bool GerarArquivosBalancaAutomaticamenteNesteTerminal { get; protected set; }

        [DataMember]
        public string DiretorioGeradorArquivoBalanca { get; protected set; }

        /// <summary>
        /// Of type Balanca, not ConfiguracaoBalanca, so it is separate from the attached-device
        /// settings in the Balanca property.
        /// </summary>
        [DataMember]
        public Balanca BalancaArquivoBalanca { get; protected set; }

        [DataMember]
        public Departamento DepartamentoArquivoBalanca { get; protected set; }

        [DataMember]
        public bool ImprimirDataEmbalagemArquivoBalanca { get; protected set; }

        [DataMember]
        public PadraoArquivoAlnolor PadraoArquivoAlnolor { get; protected set; }

        /// <summary>
        /// The price-table id and name are set by separate methods and nothing keeps them in step,
        /// so update both together.
        /// </summary>
        [DataMember]
        public string TabelaPrecoBalancaReferencia { get; protected set; }

        [DataMember]
        public string TabelaPrecoBalancaDescricao { get; protected set; }

        /// <summary>
        /// Holds DateTime.MinValue until SetarDataUltimaGeracaoBalanca is called.
        /// </summary>
        [DataMember]
        public DateTime DataUltimaGeracaoBalanca { get; protected set; }

        /// <summary>
        /// A plain int set from outside; this class neither increments it nor resets it when
        /// DataUltimaGeracaoBalanca changes.
        /// </summary>
        [DataMember]
        public int TicksFalhaGeracaoBalanca { get; protected set; }

        /// <summary>
        /// Lookup-terminal block: the same shape as the scale block but with no department and no
        /// packing-date flag.
        /// </summary>
        [DataMember]
        public bool GerarArquivosTerminalConsultaAutomaticamenteNesteTerminal { get; protected set; }

        [DataMember]
        public string DiretorioGeradorArquivoTerminalConsulta { get; protected set; }

        /// <summary>
        /// Stays at the enum's default value until SetarTerminalConsultaArquivoTerminalConsulta is
        /// called.
        /// </summary>
        [DataMember]
        public TerminalConsulta TerminalConsultaArquivoTerminalConsulta { get; protected set; }

        [DataMember]
        public string TabelaPrecoTerminalConsultaReferencia { get; protected set; }

        [DataMember]
        public string TabelaPrecoTerminalConsultaDescricao { get; protected set; }

        [DataMember]
        public DateTime DataUltimaGeracaoTerminalConsulta { get; protected set; }

        [DataMember]
        public int TicksFalhaGeracaoTerminalConsulta { get; protected set; }

        /// <summary>
        /// Label block: the same shape again, with a department and the EAN-only flag.
        /// </summary>
        [DataMember]
        public bool GerarArquivosEtiquetasAutomaticamenteNesteTerminal { get; protected set; }

        [DataMember]
        public string DiretorioGeradorArquivoEtiquetas { get; protected set; }

        [DataMember]
        public EtiquetaEletronica EtiquetaEletronicaArquivoEtiquetas { get; protected set; }

        [DataMember]
        public Departamento DepartamentoArquivoEtiquetas { get; protected set; }

        /// <summary>
        /// The class only stores this flag and filters nothing itself.
        /// </summary>
        [DataMember]
        public bool GerarSomenteProdutosComEanEtiquetas { get; protected set; }

        [DataMember]
        public string TabelaPrecoEtiquetasReferencia { get; protected set; }

        [DataMember]
        public string TabelaPrecoEtiquetasDescricao { get; protected set; }

        [DataMember]
        public DateTime DataUltimaGeracaoEtiquetas { get; protected set; }

        [DataMember]
        public int TicksFalhaGeracaoEtiquetas { get; protected set; }

        /// <summary>
        /// The AbcFarma settings: a price-type enum and three codes kept as strings with no format
        /// checks.
        /// </summary>
        [DataMember]
        public TipoPrecoAbcFarma TipoPrecoAbcFarma { get; protected set; }

        [DataMember]
        public string NcmNbsAbcFarma { get; protected set; }

        [DataMember]
        public string TributacaoFederalAbcFarma { get; protected set; }

        [DataMember]
        public string TributacaoEstadualAbcFarma { get; protected set; }

        /// <summary>
        /// A server address has been given, so the terminal can connect.
        /// </summary>
        public bool IpValido => !string.IsNullOrWhiteSpace(Ip);

        /// <summary>
        /// The backup folder of the local base; a "Backup" folder beside the program when none is set.
        /// </summary>
        public string ObterDiretorioBackup() =>
            string.IsNullOrEmpty(DiretorioBackup) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Backup") : DiretorioBackup;

        /// <summary>
        /// Never returns null: a null folder becomes an empty string, while an empty or whitespace
        /// value comes back unchanged; unlike ObterDiretorioBackup there is no fallback folder.
        /// </summary>
        public string ObterDiretorioImagemTelaInicialBuffet() => DiretorioImagemTelaInicialBuffet ?? string.Empty;

        /// <summary>
        /// Like every Setar method, this overwrites one property, does no validation and returns
        /// this same instance, so calls chain, for example config.SetarIp(x).SetarEcf(y).
        /// </summary>
        public ConfiguracaoClient SetarIp(string valor)
        {
            Ip = valor;
            return this;
        }

        public ConfiguracaoClient SetarIdEmpresaLocal(string valor)
        {
            IdEmpresaLocal = valor;
            return this;
        }

        /// <summary>
        /// Replaces the whole nested object; passing null sets the fiscal-printer settings back to
        /// null.
        /// </summary>
        public ConfiguracaoClient SetarEcf(ConfiguracaoEcf valor)
        {
            Ecf = valor;
            return this;
        }

        public ConfiguracaoClient SetarTef(ConfiguracaoTef valor)
        {
            Tef = valor;
            return this;
        }

        public ConfiguracaoClient SetarImpressoraNaoFiscal(ConfiguracaoImpressoraNaoFiscal valor)
        {
            ImpressoraNaoFiscal = valor;
            return this;
        }

        public ConfiguracaoClient SetarImpressoraNaoFiscalDanfeNfe(ConfiguracaoImpressoraNaoFiscal valor)
        {
            ImpressoraNaoFiscalDanfeNfe = valor;
            return this;
        }

        public ConfiguracaoClient SetarImpressoraNaoFiscalEtiqueta(ConfiguracaoImpressoraNaoFiscal valor)
        {
            ImpressoraNaoFiscalEtiqueta = valor;
            return this;
        }

        public ConfiguracaoClient SetarImpressoraNaoFiscalOutrosImpressos(ConfiguracaoImpressoraNaoFiscal valor)
        {
            ImpressoraNaoFiscalOutrosImpressos = valor;
            return this;
        }

        public ConfiguracaoClient SetarImpressoraCheque(ConfiguracaoImpressoraCheque valor)
        {
            ImpressoraCheque = valor;
            return this;
        }

        public ConfiguracaoClient SetarLeitorSerial(ConfiguracaoLeitorSerial valor)
        {
            LeitorSerial = valor;
            return this;
        }

        public ConfiguracaoClient SetarLeitorBiometrico(ConfiguracaoLeitorBiometrico valor)
        {
            LeitorBiometrico = valor;
            return this;
        }

        /// <summary>
        /// Writes LeitorCartao.
        /// </summary>
        public ConfiguracaoClient SetarGravadorCartao(ConfiguracaoLeitorCartao valor)
        {
            LeitorCartao = valor;
            return this;
        }

        public ConfiguracaoClient SetarDisplay(ConfiguracaoDisplay valor)
        {
            Display = valor;
            return this;
        }

        /// <summary>
        /// Passing null clears the scale settings entirely, which is not the same as a Balanca
        /// whose Serial is null.
        /// </summary>
        public ConfiguracaoClient SetarBalanca(ConfiguracaoBalanca valor)
        {
            Balanca = valor;
            return this;
        }

        public ConfiguracaoClient SetarMfe(ConfiguracaoMFe valor)
        {
            Mfe = valor;
            return this;
        }

        public ConfiguracaoClient SetarSat(ConfiguracaoSat valor)
        {
            Sat = valor;
            return this;
        }

        public ConfiguracaoClient SetarPosto(ConfiguracaoPosto valor)
        {
            Posto = valor;
            return this;
        }

        public ConfiguracaoClient SetarFarmacia(ConfiguracaoFarmacia valor)
        {
            Farmacia = valor;
            return this;
        }

        /// <summary>
        /// Writes SomAlerta.
        /// </summary>
        public ConfiguracaoClient SetarTocarSomAlerta(ConfiguracaoSomAlerta valor)
        {
            SomAlerta = valor;
            return this;
        }

        public ConfiguracaoClient SetarTamanhoBobina(ConfiguracaoTamanhoBobina valor)
        {
            TamanhoBobina = valor;
            return this;
        }

        public ConfiguracaoClient SetarTerminalPos(ConfiguracaoTerminalPos valor)
        {
            TerminalPos = valor;
            return this;
        }

        public ConfiguracaoClient SetarWhatsApp(ConfiguracaoWhatsApp valor)
        {
            WhatsApp = valor;
            return this;
        }

        public ConfiguracaoClient SetarScanntech(ConfiguracaoScanntech valor)
        {
            Scanntech = valor;
            return this;
        }

        public ConfiguracaoClient SetarConfiguracaoAutoatendimento(ConfiguracaoAutoatendimento valor)
        {
            ConfiguracaoAutoatendimento = valor;
            return this;
        }

        public ConfiguracaoClient SetarCentroCustoPontoDeVenda(ConfiguracaoCentroCustoLocal valor)
        {
            ConfiguracaoCentroCustoPontoDeVenda = valor;
            return this;
        }

        /// <summary>
        /// Does not touch ConfiguracaoCentroCustoPontoDeVenda; each cost-centre slot is replaced on
        /// its own.
        /// </summary>
        public ConfiguracaoClient SetarCentroCustoSaidaLocal(ConfiguracaoCentroCustoLocal valor)
        {
            ConfiguracaoCentroCustoSaidaLocal = valor;
            return this;
        }

        public ConfiguracaoClient SetarPlanoContaPontoDeVenda(ConfiguracaoPlanoContaLocal valor)
        {
            ConfiguracaoPlanoContaPontoDeVenda = valor;
            return this;
        }

        public ConfiguracaoClient SetarPlanoContaSaidaLocal(ConfiguracaoPlanoContaLocal valor)
        {
            ConfiguracaoPlanoContaSaidaLocal = valor;
            return this;
        }

        public ConfiguracaoClient SetarDepartamentoVenda(ConfiguracaoDepartamentoVenda valor)
        {
            ConfiguracaoDepartamentoVenda = valor;
            return this;
        }

        /// <summary>
        /// Sets ImpressaoMobile only; ImpressaoRestaurante is a separate property of the same type
        /// and is left as it is.
        /// </summary>
        public ConfiguracaoClient SetarImpressaoMobile(ImpressaoMobile valor)
        {
            ImpressaoMobile = valor;
            return this;
        }

        /// <summary>
        /// Accepts null to return to the no-mode-chosen state.
        /// </summary>
        public ConfiguracaoClient SetarModoFuncionamentoPaf(ModoFuncionamento? valor)
        {
            ModoFuncionamentoPaf = valor;
            return this;
        }

        public ConfiguracaoClient SetarUltimoModoFuncionamento(string valor)
        {
            UltimoModoFuncionamento = valor;
            return this;
        }

        public ConfiguracaoClient SetarImprimirComprovanteAbastecimento(bool valor)
        {
            ImprimirComprovanteAbastecimento = valor;
            return this;
        }

        public ConfiguracaoClient SetarAtualizarMapaMesasContasAbertasAutomaticamente(bool valor)
        {
            AtualizarMapaMesasContasAbertasAutomaticamente = valor;
            return this;
        }

        public ConfiguracaoClient SetarAbrirPontoDeVendaAoLogar(bool valor)
        {
            AbrirPontoDeVendaAoLogar = valor;
            return this;
        }

        public ConfiguracaoClient SetarAbrirAutoatendimentoBalancaAoLogar(bool valor)
        {
            AbrirAutoatendimentoBalancaAoLogar = valor;
            return this;
        }

        public ConfiguracaoClient SetarAbrirImportacaoMesaContaAoFinalizarDocumentoFiscal(bool valor)
        {
            AbrirImportacaoMesaContaAoFinalizarDocumentoFiscal = valor;
            return this;
        }

        public ConfiguracaoClient SetarEsconderTecladoTouchScreen(bool valor)
        {
            EsconderTecladoTouchScreen = valor;
            return this;
        }

        public ConfiguracaoClient SetarRestauranteSolicitaDelivery(bool valor)
        {
            RestauranteSolicitaDelivery = valor;
            return this;
        }

        public ConfiguracaoClient SetarRestauranteImprimirDemonstrativoConsumo(bool valor)
        {
            RestauranteImprimirDemonstrativoConsumo = valor;
            return this;
        }

        public ConfiguracaoClient SetarRestauranteImprimirAmbienteProducaoPainelPedido(bool valor)
        {
            RestauranteImprimirAmbienteProducaoPainelPedido = valor;
            return this;
        }

        /// <summary>
        /// Null or empty brings back the default backup folder through ObterDiretorioBackup;
        /// whitespace does not, since that method checks with IsNullOrEmpty.
        /// </summary>
        public ConfiguracaoClient SetarDiretorioBackup(string valor)
        {
            DiretorioBackup = valor;
            return this;
        }

        public ConfiguracaoClient SetarDiretorioImagemTelaInicialBuffet(string valor)
        {
            DiretorioImagemTelaInicialBuffet = valor;
            return this;
        }

        public ConfiguracaoClient SetarGerarRelatoriosAutomaticamenteNesteTerminal(bool valor)
        {
            GerarRelatoriosAutomaticamenteNesteTerminal = valor;
            return this;
        }

        public ConfiguracaoClient SetarGerarArquivosFiscaisAutomaticamenteNesteTerminal(bool valor)
        {
            GerarArquivosFiscaisAutomaticamenteNesteTerminal = valor;
            return this;
        }

        /// <summary>
        /// Turning the switch off leaves the folder, scale kind, price table and last-run data in
        /// place.
        /// </summary>
        public ConfiguracaoClient SetarGerarArquivosBalancaAutomaticamenteNesteTerminal(bool valor)
        {
            GerarArquivosBalancaAutomaticamenteNesteTerminal = valor;
            return this;
        }

        public ConfiguracaoClient SetarDiretorioGeradorArquivoBalanca(string valor)
        {
            DiretorioGeradorArquivoBalanca = valor;
            return this;
        }

        /// <summary>
        /// Independent of SetarBalanca: changing the device settings does not change this value,
        /// nor the reverse.
        /// </summary>
        public ConfiguracaoClient SetarBalancaArquivoBalanca(Balanca valor)
        {
            BalancaArquivoBalanca = valor;
            return this;
        }

        public ConfiguracaoClient SetarDepartamentoArquivoBalanca(Departamento valor)
        {
            DepartamentoArquivoBalanca = valor;
            return this;
        }

        public ConfiguracaoClient SetarImprimirDataEmbalagemArquivoBalanca(bool valor)
        {
            ImprimirDataEmbalagemArquivoBalanca = valor;
            return this;
        }

        public ConfiguracaoClient SetarPadraoArquivoAlnolor(PadraoArquivoAlnolor valor)
        {
            PadraoArquivoAlnolor = valor;
            return this;
        }

        public ConfiguracaoClient SetarTabelaPrecoBalancaReferencia(string valor)
        {
            TabelaPrecoBalancaReferencia = valor;
            return this;
        }

        public ConfiguracaoClient SetarTabelaPrecoBalancaDescricao(string valor)
        {
            TabelaPrecoBalancaDescricao = valor;
            return this;
        }

        /// <summary>
        /// Any DateTime is accepted, including one in the future or DateTime.MinValue.
        /// </summary>
        public ConfiguracaoClient SetarDataUltimaGeracaoBalanca(DateTime valor)
        {
            DataUltimaGeracaoBalanca = valor;
            return this;
        }

        /// <summary>
        /// Negative values are accepted; the number is stored as given.
        /// </summary>
        public ConfiguracaoClient SetarTicksFalhaGeracaoBalanca(int valor)
        {
            TicksFalhaGeracaoBalanca = valor;
            return this;
        }

        public ConfiguracaoClient SetarGerarArquivosTerminalConsultaAutomaticamenteNesteTerminal(bool valor)
        {
            GerarArquivosTerminalConsultaAutomaticamenteNesteTerminal = valor;
            return this;
        }

        public ConfiguracaoClient SetarDiretorioGeradorArquivoTerminalConsulta(string valor)
        {
            DiretorioGeradorArquivoTerminalConsulta = valor;
            return this;
        }

        public ConfiguracaoClient SetarTerminalConsultaArquivoTerminalConsulta(TerminalConsulta valor)
        {
            TerminalConsultaArquivoTerminalConsulta = valor;
            return this;
        }

        public ConfiguracaoClient SetarTabelaPrecoTerminalConsultaReferencia(string valor)
        {
            TabelaPrecoTerminalConsultaReferencia = valor;
            return this;
        }

        public ConfiguracaoClient SetarTabelaPrecoTerminalConsultaDescricao(string valor)
        {
            TabelaPrecoTerminalConsultaDescricao = valor;
            return this;
        }

        public ConfiguracaoClient SetarDataUltimaGeracaoTerminalConsulta(DateTime valor)
        {
            DataUltimaGeracaoTerminalConsulta = valor;
            return this;
        }

        /// <summary>
        /// Same rule as the scale counter: stored as given and never changed by the date setter.
        /// </summary>
        public ConfiguracaoClient SetarTicksFalhaGeracaoTerminalConsulta(int valor)
        {
            TicksFalhaGeracaoTerminalConsulta = valor;
            return this;
        }

        public ConfiguracaoClient SetarGerarArquivosEtiquetasAutomaticamenteNesteTerminal(bool valor)
        {
            GerarArquivosEtiquetasAutomaticamenteNesteTerminal = valor;
            return this;
        }

        public ConfiguracaoClient SetarDiretorioGeradorArquivoEtiquetas(string valor)
        {
            DiretorioGeradorArquivoEtiquetas = valor;
            return this;
        }

        public ConfiguracaoClient SetarEtiquetaEletronicaArquivoEtiquetas(EtiquetaEletronica valor)
        {
            EtiquetaEletronicaArquivoEtiquetas = valor;
            return this;
        }

        public ConfiguracaoClient SetarDepartamentoArquivoEtiquetas(Departamento valor)
        {
            DepartamentoArquivoEtiquetas = valor;
            return this;
        }

        public ConfiguracaoClient SetarGerarSomenteProdutosComEanEtiquetas(bool valor)
        {
            GerarSomenteProdutosComEanEtiquetas = valor;
            return this;
        }

        /// <summary>
        /// Set the matching name with SetarTabelaPrecoEtiquetasDescricao in the same chain, so the
        /// id and the name do not drift apart.
        /// </summary>
        public ConfiguracaoClient SetarTabelaPrecoEtiquetasReferencia(string valor)
        {
            TabelaPrecoEtiquetasReferencia = valor;
            return this;
        }

        public ConfiguracaoClient SetarTabelaPrecoEtiquetasDescricao(string valor)
        {
            TabelaPrecoEtiquetasDescricao = valor;
            return this;
        }

        /// <summary>
        /// Like the other last-run setters, this stores the value exactly as given.
        /// </summary>
        public ConfiguracaoClient SetarDataUltimaGeracaoEtiquetas(DateTime valor)
        {
            DataUltimaGeracaoEtiquetas = valor;
            return this;
        }

        public ConfiguracaoClient SetarTicksFalhaGeracaoEtiquetas(int valor)
        {
            TicksFalhaGeracaoEtiquetas = valor;
            return this;
        }

        /// <summary>
        /// Stores the enum as given, including values outside its declared members, since C# enums
        /// accept any value of their underlying type.
        /// </summary>
        public ConfiguracaoClient SetarTipoPrecoAbcFarma(TipoPrecoAbcFarma valor)
        {
            TipoPrecoAbcFarma = valor;
            return this;
        }

        public ConfiguracaoClient SetarNcmNbsAbcFarma(string valor)
        {
            NcmNbsAbcFarma = valor;
            return this;
        }

        public ConfiguracaoClient SetarTributacaoFederalAbcFarma(string valor)
        {
            TributacaoFederalAbcFarma = valor;
            return this;
        }

        /// <summary>
        /// The tax codes are plain strings; no length or format is enforced.
        /// </summary>
        public ConfiguracaoClient SetarTributacaoEstadualAbcFarma(string valor)
        {
            TributacaoEstadualAbcFarma = valor;
            return this;
        }
    }
}
