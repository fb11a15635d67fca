/*
 * Collects the data of one movimentação through chained setter calls and then, in Criar, builds
 * the concrete Movimentacao subtype that matches the chosen TipoMovimentacao. Each Setar or
 * Adicionar method stores its argument in a private field and returns the same factory, so the
 * calls can come in any order as long as all of them precede Criar. Criar picks the subtype from
 * _tipo and, for inbound and outbound NFe, from the TipoBaseNaturezaOperacao of _naturezaOperacao.
 * It then passes that subtype's constructor the fields it accepts. Afterwards it may run the
 * conversion step with _situacao and forwards the PIS/COFINS observation flag.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.StatusDavOs;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Atendimentos;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Model.Prioridades;
using MelriRa.Infrastructure.Crosscutting.Model.TipoDavOs;
using MelriRa.Infrastructure.Crosscutting.ValueObject.MovimentacoesVO.IndicadoresLocalOperacao;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MongoDB.Bson;

#endregion

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    /// <summary>
    /// Factory <see cref="Movimentacao"/>
    /// </summary>
    public partial class MovimentacaoFactory : FactoryEntityBase<MovimentacaoFactory>
    {
        #region Campos

        /// <summary>
        /// Each field keeps its type's default (null, zero, false or default DateTime) until its
        /// setter is called. Criar hands the fields to the chosen constructor without checking
        /// them, so a field left unset reaches the new movimentação as that default. Many fields
        /// are read by only a few branches of Criar; setting one that the chosen branch does not
        /// pass has no effect on the result.
        /// </summary>
        private string _dadosAdicionais;
        private DateTime _dataHoraEmissao;
        private DateTime _dataHoraEntradaSaida;
        private string _ieSubstitutoTributario;
        /// <summary>
        /// Starts as an empty array instead of null, so the OfType filters in Criar and the
        /// unfiltered PreVenda path work even when AdicionarItens is never called. In that case
        /// every constructor receives an empty item sequence.
        /// </summary>
        private IItem[] _itens = new IItem[0];
        /// <summary>
        /// Holds the lazy Select projection built by AdicionarCpfCnpjAutorizacaoObterXmlNFe, not a
        /// materialized list. The upper-casing runs again each time a consumer enumerates it.
        /// </summary>
        private IEnumerable<string> _cpfCnpjAutorizacaoObterXmlNFe;
        private ModeloDocumentoFiscal _modelo;
        private string _observacao;
        private IPagamentoRecebimento _pagamentoRecebimento;
        private string _serie;
        private decimal _totalDescontoAplicado;
        private decimal _totalOutrasDespesas;
        private decimal _totalSeguro;
        private Veiculo _veiculo;
        /// <summary>
        /// Receives the params array from AdicionarVolumes through the IList&lt;Volume&gt; type. An
        /// array seen as IList is fixed-size, so code holding this list can replace elements but
        /// cannot add or remove them.
        /// </summary>
        private IList<Volume> _volumes;
        private FinalidadeEmissaoNFe _finalidadeEmissaoNfe;
        private IEnumerable<IDocumentoFiscalReferenciado> _documentosFiscaisReferenciados;
        private ModalidadeFrete _modalidadeFrete;
        /// <summary>
        /// Used as the document number by every branch of Criar except CupomFiscal, which takes
        /// _coo in that position instead.
        /// </summary>
        private long _numero;
        /// <summary>
        /// Selects the branch of the if/else chain in Criar. A value matched by none of the tested
        /// TipoMovimentacao values makes Criar throw NotImplementedException.
        /// </summary>
        private TipoMovimentacao _tipo;
        /// <summary>
        /// Besides being passed to several constructors, its TipoBaseNaturezaOperacao decides which
        /// NFe subtype Criar builds when _tipo is NotaFiscalEletronicaEntrada or
        /// NotaFiscalEletronicaSaida.
        /// </summary>
        private INaturezaOperacao _naturezaOperacao;
        private DateTime _dataHoraRecebimento;
        private DateTime _dataHoraPrevisao;
        private Atendimento _atendimento;
        private Prioridade _prioridade;
        private FormaPagamento _formaPagamento;
        private UF _ufSaidaPais;
        private string _localEmbarque;
        private string _localDespacho;
        private DateTime _dataHoraExecucao;
        private string _chaveAcesso;
        private PessoaHistorico _empresa;
        private PessoaHistorico _pessoa;
        private PessoaHistorico _transportadora;
        private PessoaHistorico _tecnico;
        private PessoaHistorico _vendedor;
        private PessoaHistorico _convenio;
        private PessoaHistorico _entregador;
        private TabelaPreco _tabelaPreco;
        private IEnumerable<ObjetoMovimentacao> _objetos;
        private IEnumerable<AnimalMovimentacao> _animais;
        private IndicadorOperacaoConsumidorFinal _indicadorOperacaoConsumidorFinal;
        private string _nomeUsuario;
        private string _telefoneConsumidor;
        private string _subSerie;
        private string _observacaoDocumentoImportado;
        private string _observacaoInteresseFisco;
        private IEnumerable<MovimentacaoReferenciada> _movimentacoesReferenciadas;
        /// <summary>
        /// Filled only by ObjectId.TryParse in SetarGestaoContratoReferencia and read only by the
        /// NFS-e branch of Criar.
        /// </summary>
        private ObjectId _gestaoContratoReferencia;
        private int _situacaoEntrega;
        private DateTime _dataHoraEntrega;
        /// <summary>
        /// Filled only by ObjectId.TryParse in SetarSequenciaMovimentacao. Criar passes it to the
        /// NFe entry and exit subtypes and to the NFC-e.
        /// </summary>
        private ObjectId _sequenciaMovimentacao;
        /// <summary>
        /// Not passed to any constructor. Its only role is to choose between PreVendaPaf and
        /// PreVenda when _tipo is PreVenda.
        /// </summary>
        private bool _isPaf;
        private IEnumerable<ItemPagamento> _itensPagamentos;
        private decimal _troco;
        private string _md5;
        /// <summary>
        /// One-way switch. SetarConversao can only set it to true, and Criar then runs
        /// ProcessarConversao on the built movimentação.
        /// </summary>
        private bool _conversao;
        /// <summary>
        /// Read only by the conversion step at the end of Criar, and only when _conversao is true.
        /// The constructor gives it a starting value of 1.
        /// </summary>
        private int _situacao;
        /// <summary>
        /// This field and the ECF fields that follow it (_dataMovimento, _numeroFabricacao,
        /// _mfAdicional, _modeloEcf, _numeroUsuario, _numeroSequencialEcf, _ccf, _gnfCcd) are read
        /// only by the CupomFiscal branch.
        /// </summary>
        private int _coo;
        private DateTime _dataMovimento;
        private string _numeroFabricacao;
        private string _mfAdicional;
        private string _modeloEcf;
        private int _numeroUsuario;
        private int _numeroSequencialEcf;
        private int _ccf;
        private int _gnfCcd;
        private IEnumerable<Autorizacao> _autorizacoes;
        private string _numeroFabricaoSat;
        private string _xmlTexto;
        private DateTime _dataHoraPerdaSngpc;
        private string _numeroSessao;
        private StatusDocumentoAuxiliarOrdemServico _statusDocumentoAuxiliarOrdemServico;
        private DadosEntrega _dadosEntrega;
        private string _idPedido;
        private DateTime _periodoApuracaoSpedFiscalNotaFiscalExtemporanea;
        /// <summary>
        /// No constructor receives this flag. Criar applies it to the result after construction
        /// through SetarAdicionarTotaisPisCofinsObservacaoNfe.
        /// </summary>
        private bool _adicionarTotaisPisCofinsObservacaoNFe;
        private decimal _valorParaCalculoTroco;
        private string _descricaoTipoPagamentoDelivery;
        /// <summary>
        /// Name kept with its capital I. Only the DocumentoAuxiliarVenda branch and the plain
        /// NotaFiscalEletronicaSaida branch pass this and _idPedidoShopee, as the last two
        /// constructor arguments.
        /// </summary>
        private string _idPedidoMercadoLIvre;
        private string _idPedidoShopee;
        private string _numeroPedidoEcommerce;
        private DadosRetirada _dadosRetirada;
        private DadosAgropecuarios _dadosAgropecuarios;
        private bool _origemMobile;
        private bool _origemPedirMenu;
        private DadosVeiculoMaquinaEquipamento _dadosVeiculoMaquinaEquipamento;
        private IntermediadorTransacao _intermediadorTransacao;
        private OperacaoComEntregaDomicilio _operacaoComEntregaDomicilio;
        private IndicadorLocalOperacao _indicadorLocalOperacao;
        private bool _utilizouCashback;
        private int _numeroPdvScanntech;
        private bool _comissaoSubsidiada;
        /// <summary>
        /// Read only by the NFC-e branch. Its setter takes an ObjectId directly, unlike the two
        /// reference setters that parse a string.
        /// </summary>
        private ObjectId _controleContingencia;
        private string _numeroAutorizacaoPortalDrogaria;
        private string _operadoraPortalDrogaria;
        private TipoDavOs _tipoDavOs;
        private string _dadosContratoDavOs;
        private DateTime _dataVencimentoContrato;
        private bool _imprimirPagamentoContrato;
        private bool _movimentacaoItemFinanceiro;
        private decimal _valorCashbackUtilizado;
        private bool _gerarRegistroAjusteEInformacaoValores;
        private bool _importandoXml;
        private decimal _totalCustoAdicional;
        private IEnumerable<string> _tickets;
        private TipoNotaCredito _tipoNotaCredito;
        private TipoNotaDebito _tipoNotaDebito;
        private bool _vendaOrgaoGovernamental;
        private OrgaoGovernamental _orgaoGovernamental;
        private string _chaveAcessoDocumentoAnteriorGovernamental;
        private decimal _percentualReducaoAliquota;
        private TipoOperacaoEnteGovernamental _tipoOperacaoEnteGovernamental;
        private bool _isEmitidaPdv;
        private DateTime _dataPrevisaoEntrega;
        private DadosObra _dadosObra;
        private DadosImovel _dadosImovel;
        private DadosEvento _dadosEvento;
        private TiposOperacao _tipoOperacao;
        private TiposModoPrestacao _tipoModoPrestacao;
        private TiposVinculoPrestacao _tipoVinculoPrestacao;
        private TiposFomentoPrestador _tipoFomentoPrestador;
        private TiposFomentoTomador _tipoFomentoTomador;
        private TiposMovimentacaoBens _tipoMovimentacaoBens;
        private TiposMdic _tipoMdic;

        #endregion

        #region Construtor

        /// <summary>
        /// Only _situacao gets a non-default starting value. If SetarConversao is called without
        /// SetarSituacao, ProcessarConversao receives 1. Every other field starts at its type
        /// default, and _itens starts as the empty array from its initializer.
        /// </summary>
        public MovimentacaoFactory()
        {
            _situacao = 1;
        }

        #endregion

        #region Métodos Fluentes

        /// <summary>
        /// Seta DataHoraEmissao
        /// </summary>
        /// <param name="dataHoraEmissao"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarDataHoraEmissao(DateTime dataHoraEmissao)
        {
            // Stored as given, with no comparison against _dataHoraEntradaSaida or any other date.
            // Every branch of Criar passes it to its constructor.
            _dataHoraEmissao = dataHoraEmissao;
            return this;
        }

        /// <summary>
        /// Seta Modelo
        /// </summary>
        /// <param name="modelo"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarModelo(ModeloDocumentoFiscal modelo)
        {
            // Read only by the NotaFiscalCompra, NotaFiscalServico and CupomFiscalEletronico
            // branches. The NFe and NFC-e subtypes do not receive a modelo from this factory.
            _modelo = modelo;
            return this;
        }

        /// <summary>
        /// Seta Serie
        /// </summary>
        /// <param name="serie"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarSerie(string serie)
        {
            // Passed to NotaFiscalCompra, to all NFe entry and exit subtypes, and to
            // NotaFiscalServico and the NFC-e. The CF-e, cupom fiscal and auxiliary documents
            // ignore it.
            _serie = serie;
            return this;
        }

        /// <summary>
        /// Seta DataHoraEntradaSaida
        /// </summary>
        /// <param name="dataHoraEntradaSaida"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarDataHoraEntradaSaida(DateTime dataHoraEntradaSaida)
        {
            // Read by NotaFiscalCompra, the NFe subtypes, the NFC-e and the delivery document. The
            // NFC-e receives it right after the emission date, ahead of the pessoa.
            _dataHoraEntradaSaida = dataHoraEntradaSaida;
            return this;
        }

        /// <summary>
        /// Seta Pessoa
        /// </summary>
        /// <param name="pessoa"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarPessoa(PessoaHistorico pessoa)
        {
            // Every branch of Criar passes the pessoa, and no branch checks whether it is null.
            _pessoa = pessoa;
            return this;
        }

        /// <summary>
        /// Seta OrientacaoDanfe
        /// </summary>
        /// <param name="orientacaoDanfe"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarOrientacaoDanfe(OrientacaoDanfe orientacaoDanfe)
        {
            // Read only by the NFe entry and exit subtypes.
            _orientacaoDanfe = orientacaoDanfe;
            return this;
        }

        /// <summary>
        /// Seta IeSubstitutoTributario
        /// </summary>
        /// <param name="ieSubstitutoTributario"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarIeSubstitutoTributario(string ieSubstitutoTributario)
        {
            // Read only by the NFe entry and exit subtypes. The string is stored without any
            // formatting.
            _ieSubstitutoTributario = ieSubstitutoTributario;
            return this;
        }

        /// <summary>
        /// Seta IdentificadoresAutorizacaoObtencaoXmlNfeCpfCnpj.
        /// </summary>
        /// <param name="listaCpfCnpjAutorizacaoObterXmlNFe"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory AdicionarCpfCnpjAutorizacaoObterXmlNFe(
            IEnumerable<string> listaCpfCnpjAutorizacaoObterXmlNFe)
        {
            // Select checks its source at once, so a null list throws ArgumentNullException here.
            // The upper-casing runs lazily, on each later enumeration, so a null element fails
            // only when the consumer reads it. Because the source is kept by reference, changes
            // the caller makes to it before enumeration are seen. ToUpper uses the current
            // culture. Example: an input of "12a" is read as "12A". Consumers are the NFe subtypes
            // and the NFC-e.
            _cpfCnpjAutorizacaoObterXmlNFe = listaCpfCnpjAutorizacaoObterXmlNFe.Select(x => x.ToUpper());
            return this;
        }

        /// <summary>
        /// Seta Empresa
        /// </summary>
        /// <param name="empresa"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarEmpresa(PessoaHistorico empresa)
        {
            // Every branch of Criar passes the empresa as the argument right after the pessoa.
            _empresa = empresa;
            return this;
        }

        /// <summary>
        /// Seta Itens
        /// </summary>
        /// <param name="itens"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory AdicionarItens(params IItem[] itens)
        {
            // A null argument leaves _itens unchanged, so it keeps the empty array from the
            // initializer or the items from an earlier call. Calling with no arguments stores an
            // empty array, because params then supplies one.
            if (HelperObject.IsNull(itens))
                return this;

            // Replaces rather than appends, so a second call discards the earlier items. The array
            // is kept by reference, so changes the caller makes to it before Criar are visible
            // when Criar filters it.
            _itens = itens;
            return this;
        }

        /// <summary>
        /// Seta ModalidadeFrete
        /// </summary>
        /// <param name="modalidadeFrete"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarModalidadeFrete(ModalidadeFrete modalidadeFrete)
        {
            // Most document branches pass this object as is. RegistroVenda passes only its Valor,
            // so that branch reads the modalidade during Criar.
            _modalidadeFrete = modalidadeFrete;
            return this;
        }

        /// <summary>
        /// Seta TotalSeguro
        /// </summary>
        /// <param name="totalSeguro"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarTotalSeguro(decimal totalSeguro)
        {
            // Passed to the auxiliary documents, PedidoCompra, NotaFiscalCompra, the NFe subtypes,
            // NotaFiscalServico and NotaFiscalManual. The cupom types, PreVenda, NFC-e and
            // RegistroVenda do not receive it.
            _totalSeguro = totalSeguro;
            return this;
        }

        /// <summary>
        /// Seta TotalOutrasDespesas
        /// </summary>
        /// <param name="totalOutrasDespesas"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarTotalOutrasDespesas(decimal totalOutrasDespesas)
        {
            // Stored as an already computed total. Nothing here adds it up from the items, so it
            // must match them by the caller's own calculation.
            _totalOutrasDespesas = totalOutrasDespesas;
            return this;
        }

        /// <summary>
        /// Seta TotalDescontoAplicado
        /// </summary>
        /// <param name="totalDescontoAplicado"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarTotalDescontoAplicado(decimal totalDescontoAplicado)
        {
            // Like the other totals, stored without checks, so negative or zero values pass
            // straight to the constructor. Every branch except CupomFiscalEletronico's sibling
            // fields receives it as the argument after the items.
            _totalDescontoAplicado = totalDescontoAplicado;
            return this;
        }

        /// <summary>
        /// Seta Pagamento ou Recebimento
        /// </summary>
        /// <param name="pagamento"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarPagamentoRecebimento(IPagamentoRecebimento pagamento)
        {
            // Stored as the interface. Criar narrows it per branch: sale documents use `as
            // Recebimento` and purchase or entry documents use `as Pagamento`. If the stored
            // object is not of that type, the cast yields null and the movimentação gets no
            // payment instead of an error. CupomFiscal, NFC-e, CF-e and RegistroVenda receive it
            // uncast.
            _pagamentoRecebimento = pagamento;
            return this;
        }

        /// <summary>
        /// Seta Observacao
        /// </summary>
        /// <param name="observacao"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarObservacao(string observacao)
        {
            // Passed by nearly every branch. NotaFiscalCompra and the NFe subtypes also receive
            // _dadosAdicionais and, for the NFe ones, _observacaoInteresseFisco as separate
            // fields.
            _observacao = observacao;
            return this;
        }

        /// <summary>
        /// Seta ObservacaoInteresseFisco.
        /// </summary>
        /// <param name="observacaoInteresseFisco"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarObservacaoInteresseFisco(string observacaoInteresseFisco)
        {
            // Read only by the NFe entry and exit subtypes and by the NFC-e.
            _observacaoInteresseFisco = observacaoInteresseFisco;
            return this;
        }

        /// <summary>
        /// Seta DadosAdicionais
        /// </summary>
        /// <param name="dadosAdicionais"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarDadosAdicionais(string dadosAdicionais)
        {
            // Read by NotaFiscalCompra, the NFe subtypes and the NFC-e.
            _dadosAdicionais = dadosAdicionais;
            return this;
        }

        /// <summary>
        /// Seta Transportadora
        /// </summary>
        /// <param name="transportadora"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarTransportadora(PessoaHistorico transportadora)
        {
            // Passed to the DAV, DAV-OS and delivery documents, to NotaFiscalCompra and to the NFe
            // subtypes.
            _transportadora = transportadora;
            return this;
        }

        /// <summary>
        /// Seta Veiculo
        /// </summary>
        /// <param name="veiculo"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarVeiculo(Veiculo veiculo)
        {
            // Read by NotaFiscalCompra and the NFe entry and exit subtypes only.
            _veiculo = veiculo;
            return this;
        }

        /// <summary>
        /// Seta AdicionarVolumes
        /// </summary>
        /// <param name="volumes"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory AdicionarVolumes(params Volume[] volumes)
        {
            // Replaces any earlier volumes. Calling with no arguments stores an empty array, while
            // passing a null array stores null. Consumers are the DAV, NotaFiscalCompra and the
            // NFe subtypes.
            _volumes = volumes;
            return this;
        }

        /// <summary>
        /// Seta FinalidadeEmissaoNfe
        /// </summary>
        /// <param name="finalidadeEmissaoNfe"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarFinalidadeEmissaoNfe(FinalidadeEmissaoNFe finalidadeEmissaoNfe)
        {
            // Read by NotaFiscalCompra and the NFe entry and exit subtypes.
            _finalidadeEmissaoNfe = finalidadeEmissaoNfe;
            return this;
        }

        /// <summary>
        /// Seta DocumentosFiscaisReferenciados.
        /// </summary>
        /// <param name="documentosFiscaisReferenciados"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory AdicionarDocumentosFiscaisReferenciados(
            params IDocumentoFiscalReferenciado[] documentosFiscaisReferenciados)
        {
            // Replaces any earlier list, and calling with no arguments stores an empty array. Read
            // by the NFe entry and exit subtypes and by NotaFiscalServico.
            _documentosFiscaisReferenciados = documentosFiscaisReferenciados;
            return this;
        }

        /// <summary>
        /// Seta MovimentacoesReferenciadas.
        /// </summary>
        /// <param name="movimentacoesReferenciadas"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory AdicionarMovimentacoesReferenciadas(
            params MovimentacaoReferenciada[] movimentacoesReferenciadas)
        {
            // Replaces any earlier list. Most branches pass it on, but PedidoCompra, PreVenda,
            // PreVendaPaf and the delivery document do not.
            _movimentacoesReferenciadas = movimentacoesReferenciadas;
            return this;
        }

        /// <summary>
        /// Seta GestaoContratoReferencia.
        /// </summary>
        /// <param name="gestaoContratoReferencia"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarGestaoContratoReferencia(string gestaoContratoReferencia)
        {
            // The bool result is discarded, so a string that does not parse does not throw.
            // TryParse still writes its out value on failure, which replaces any reference set by
            // an earlier call. Only NotaFiscalServico reads the result.
            ObjectId.TryParse(gestaoContratoReferencia, out _gestaoContratoReferencia);

            return this;
        }

        /// <summary>
        /// Seta Número
        /// </summary>
        /// <param name="numero"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarNumero(long numero)
        {
            // A long with no range check. CupomFiscal ignores it because that branch numbers the
            // document with _coo.
            _numero = numero;
            return this;
        }

        /// <summary>
        /// Seta Tipo
        /// </summary>
        /// <param name="tipo"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarTipo(TipoMovimentacao tipo)
        {
            // The only value that must be set for Criar to reach a known constructor. A value
            // matched by none of the tested types ends in NotImplementedException.
            _tipo = tipo;
            return this;
        }

        /// <summary>
        /// Seta IndicadorPresencaComprador.
        /// </summary>
        /// <param name="indicadorPresencaComprador"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarIndicadorPresencaComprador(
            IndicadorPresencaComprador indicadorPresencaComprador)
        {
            // Passed to the DAV, DAV-OS, delivery and orçamento documents, to the four NFe entry
            // subtypes, to the NFC-e and to the Suframa, consignação and plain NFe exit subtypes.
            // The exportação subtype does not receive it.
            _indicadorPresencaComprador = indicadorPresencaComprador;
            return this;
        }

        /// <summary>
        /// Seta NaturezaOperacao.
        /// </summary>
        /// <param name="naturezaOperacao"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarNaturezaOperacao(INaturezaOperacao naturezaOperacao)
        {
            // Set this before Criar for inbound NFe. Its TipoBaseNaturezaOperacao chooses the
            // subtype there, and a null value fails at the consignação check. For outbound NFe a
            // null value simply falls through to the plain NotaFiscalEletronicaSaida.
            _naturezaOperacao = naturezaOperacao;
            return this;
        }

        /// <summary>
        /// Seta DataHoraRecebimento
        /// </summary>
        /// <param name="dataHoraRecebimento"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarDataHoraRecebimento(DateTime dataHoraRecebimento)
        {
            // Read only by the DAV-OS branch.
            _dataHoraRecebimento = dataHoraRecebimento;
            return this;
        }

        /// <summary>
        /// Seta DataHoraPrevisao.
        /// </summary>
        /// <param name="dataHoraPrevisao"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarDataHoraPrevisao(DateTime dataHoraPrevisao)
        {
            // Read by the DAV, DAV-OS, PedidoCompra, delivery and orçamento branches. It is
            // separate from _dataPrevisaoEntrega, which only the NFe subtypes receive.
            _dataHoraPrevisao = dataHoraPrevisao;
            return this;
        }

        /// <summary>
        /// Seta Atendimento.
        /// </summary>
        /// <param name="atendimento"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarAtendimento(Atendimento atendimento)
        {
            // Read only by the DAV-OS branch.
            _atendimento = atendimento;
            return this;
        }

        /// <summary>
        /// Seta Prioridade.
        /// </summary>
        /// <param name="prioridade"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarPrioridade(Prioridade prioridade)
        {
            // Read only by the DAV, DAV-OS and delivery branches.
            _prioridade = prioridade;
            return this;
        }

        /// <summary>
        /// Seta se a movimentação foi gerada em ambiente mobile.
        /// </summary>
        /// <param name="origemMobile">Booleano.</param>
        /// <returns>MovimentacaoFactory.</returns>
        public virtual MovimentacaoFactory SetarOrigemMobile(bool origemMobile)
        {
            // Passed to the DAV, DAV-OS, delivery and orçamento documents and to the plain
            // NotaFiscalEletronicaSaida. The exportação, Suframa and consignação exit subtypes do
            // not receive it.
            _origemMobile = origemMobile;
            return this;
        }

        /// <summary>
        /// Seta se a movimentação foi gerada através do Pedir Menu
        /// </summary>
        public virtual MovimentacaoFactory SetarOrigemPedirMenu(bool origemPedirMenu)
        {
            // Travels with _origemMobile and reaches exactly the same five constructors, always as
            // the argument right after it.
            _origemPedirMenu = origemPedirMenu;
            return this;
        }

        /// <summary>
        /// Seta FormaPagamento.
        /// </summary>
        /// <param name="formaPagamento"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarFormaPagamento(FormaPagamento formaPagamento)
        {
            // Read by the DAV, DAV-OS, PedidoCompra and orçamento branches. Fiscal documents take
            // their payment from _pagamentoRecebimento and _itensPagamentos instead.
            _formaPagamento = formaPagamento;
            return this;
        }

        /// <summary>
        /// Seta UfSaidaPais.
        /// </summary>
        /// <param name="ufSaidaPais"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarUfSaidaPais(UF ufSaidaPais)
        {
            // This setter, SetarLocalEmbarque and SetarLocalDespacho feed fields read only by the
            // NotaFiscalEletronicaSaidaExportacao branch.
            _ufSaidaPais = ufSaidaPais;
            return this;
        }

        /// <summary>
        /// Seta LocalEmbarque.
        /// </summary>
        /// <param name="localEmbarque"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarLocalEmbarque(string localEmbarque)
        {
            // Read only when the outbound NFe natureza is SaidaExportacao.
            _localEmbarque = localEmbarque;
            return this;
        }

        /// <summary>
        /// Seta LocalDespacho.
        /// </summary>
        /// <param name="localDespacho"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarLocalDespacho(string localDespacho)
        {
            // Read only when the outbound NFe natureza is SaidaExportacao.
            _localDespacho = localDespacho;
            return this;
        }

        /// <summary>
        /// Seta DataHoraExecucao.
        /// </summary>
        /// <param name="dataHoraExecucao"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarDataHoraExecucao(DateTime dataHoraExecucao)
        {
            // Read only by the NotaFiscalServico branch.
            _dataHoraExecucao = dataHoraExecucao;
            return this;
        }

        /// <summary>
        /// Seta ChaveAcesso.
        /// </summary>
        /// <param name="chaveAcesso"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarChaveAcesso(string chaveAcesso)
        {
            // Read by NotaFiscalCompra, NotaFiscalServico and CupomFiscalEletronico. The CF-e
            // receives it as its second argument. The NFe and NFC-e subtypes are not given an
            // access key by this factory.
            _chaveAcesso = chaveAcesso;
            return this;
        }

        /// <summary>
        /// Seta Tecnico.
        /// </summary>
        /// <param name="tecnico"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarTecnico(PessoaHistorico tecnico)
        {
            // Read by the DAV-OS branch and by the four NFe exit subtypes.
            _tecnico = tecnico;
            return this;
        }

        /// <summary>
        /// Seta Vendedor.
        /// </summary>
        /// <param name="vendedor"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarVendedor(PessoaHistorico vendedor)
        {
            // Passed to the DAV, DAV-OS, PreVenda, NotaFiscalManual, delivery and orçamento
            // documents and to the NFe exit subtypes.
            _vendedor = vendedor;
            return this;
        }

        /// <summary>
        /// Seta TabelaPreco.
        /// </summary>
        /// <param name="tabelaPreco"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarTabelaPreco(TabelaPreco tabelaPreco)
        {
            // Goes to exactly the same constructors as _vendedor, always as the argument right
            // after it.
            _tabelaPreco = tabelaPreco;
            return this;
        }

        /// <summary>
        /// Seta ValorParaCalculoTroco.
        /// </summary>
        /// <param name="valorParaCalculoTroco"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarValorParaCalculoTroco(decimal valorParaCalculoTroco)
        {
            // Read only by the delivery document. It is separate from _troco, which fiscal
            // documents receive.
            _valorParaCalculoTroco = valorParaCalculoTroco;
            return this;
        }

        /// <summary>
        /// Seta DescricaoTipoPagamentoDelivery.
        /// </summary>
        /// <param name="descricaoTipoPagamentoDelivery"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarDescricaoTipoPagamentoDelivery(string descricaoTipoPagamentoDelivery)
        {
            // Read only by the delivery document.
            _descricaoTipoPagamentoDelivery = descricaoTipoPagamentoDelivery;
            return this;
        }

        /// <summary>
        /// Seta Objetos.
        /// </summary>
        /// <param name="objetos"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarObjetos(IEnumerable<ObjetoMovimentacao> objetos)
        {
            // Stored by reference and read only by the DAV-OS branch. Later changes to the
            // caller's collection remain visible until Criar runs.
            _objetos = objetos;
            return this;
        }

        /// <summary>
        /// Seta Animais.
        /// </summary>
        /// <param name="animais"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarAnimais(IEnumerable<AnimalMovimentacao> animais)
        {
            // Stored by reference and read only by the DAV-OS branch, where it follows _objetos.
            _animais = animais;
            return this;
        }

        /// <summary>
        /// Seta Convenio.
        /// </summary>
        /// <param name="convenio"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarConvenio(PessoaHistorico convenio)
        {
            // Read by CupomFiscal, the NFe exit subtypes, the NFC-e, the CF-e and RegistroVenda.
            _convenio = convenio;
            return this;
        }

        /// <summary>
        /// Seta NomeUsuario.
        /// </summary>
        /// <param name="nomeUsuario"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarNomeUsuario(string nomeUsuario)
        {
            // Every branch of Criar passes the user name to its constructor.
            _nomeUsuario = nomeUsuario;
            return this;
        }

        /// <summary>
        /// Seta IndicadorOperacaoConsumidorFinal.
        /// </summary>
        /// <param name="indicadorOperacaoConsumidorFinal"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarIndicadorOperacaoConsumidorFinal(
            IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal)
        {
            // Passed to the DAV, DAV-OS, delivery and orçamento documents and to every NFe subtype
            // except exportação.
            _indicadorOperacaoConsumidorFinal = indicadorOperacaoConsumidorFinal;
            return this;
        }

        /// <summary>
        /// Seta SubSerie.
        /// </summary>
        /// <param name="subSerie">Subserie da movimentacao.</param>
        /// <returns>MovimentacaoFactory.</returns>
        public virtual MovimentacaoFactory SetarSubSerie(string subSerie)
        {
            // Read only by the NotaFiscalCompra branch.
            _subSerie = subSerie;
            return this;
        }

        /// <summary>
        /// Seta TelefoneConsumidor.
        /// </summary>
        /// <param name="telefoneConsumidor"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarTelefoneConsumidor(string telefoneConsumidor)
        {
            // Read only by PreVenda and PreVendaPaf.
            _telefoneConsumidor = telefoneConsumidor;
            return this;
        }


        /// <summary>
        /// Seta ObservacaoDocumentoImportado.
        /// </summary>
        /// <param name="observacaoDocumentoImportado"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarObservacaoDocumentoImportado(string observacaoDocumentoImportado)
        {
            // Passed by most branches. CupomFiscal, PreVenda, PreVendaPaf, CF-e and RegistroVenda
            // do not receive it.
            _observacaoDocumentoImportado = observacaoDocumentoImportado;
            return this;
        }

        /// <summary>
        /// Seta SituacaoEntrega.
        /// </summary>
        /// <param name="situacaoEntrega"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarSituacaoEntrega(int situacaoEntrega)
        {
            // An int with no range check, read only by the delivery document.
            _situacaoEntrega = situacaoEntrega;
            return this;
        }

        /// <summary>
        /// Seta Entregador.
        /// </summary>
        /// <param name="entregador"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarEntregador(PessoaHistorico entregador)
        {
            // Read only by the delivery document, together with _situacaoEntrega and
            // _dataHoraEntrega.
            _entregador = entregador;
            return this;
        }

        /// <summary>
        /// Seta DataHoraEntrega.
        /// </summary>
        /// <param name="dataHoraEntrega"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarDataHoraEntrega(DateTime dataHoraEntrega)
        {
            // Read only by the delivery document.
            _dataHoraEntrega = dataHoraEntrega;
            return this;
        }

        /// <summary>
        /// Seta SequenciaMovimentacao.
        /// </summary>
        /// <param name="sequenciaMovimentacaoReferencia"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarSequenciaMovimentacao(string sequenciaMovimentacaoReferencia)
        {
            // Works like SetarGestaoContratoReferencia. The parse result is ignored, and a failed
            // parse still overwrites the field with TryParse's failure output.
            ObjectId.TryParse(sequenciaMovimentacaoReferencia, out _sequenciaMovimentacao);
            return this;
        }


        /// <summary>
        /// Seta IsPaf.
        /// </summary>
        /// <param name="isPaf"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarIsPaf(bool isPaf)
        {
            // Only steers the PreVenda branch. True builds PreVendaPaf and false builds PreVenda,
            // with identical arguments in both cases.
            _isPaf = isPaf;
            return this;
        }

        /// <summary>
        /// Seta Md5.
        /// </summary>
        /// <param name="md5"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarMd5(string md5)
        {
            // Read by the NFe entry and exit subtypes and by the NFC-e.
            _md5 = md5;
            return this;
        }

        /// <summary>
        /// Seta ItensPagamentos.
        /// </summary>
        /// <param name="itensPagamentos"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarItensPagamentos(IEnumerable<ItemPagamento> itensPagamentos)
        {
            // Read by CupomFiscal, the NFe subtypes, the NFC-e, the CF-e and RegistroVenda.
            _itensPagamentos = itensPagamentos;
            return this;
        }

        /// <summary>
        /// Seta Troco.
        /// </summary>
        /// <param name="troco"></param>
        /// <returns></returns>
        public virtual MovimentacaoFactory SetarTroco(decimal troco)
        {
            // Read by the NFe subtypes, the NFC-e and RegistroVenda. CupomFiscal and CF-e do not
            // receive a troco from this factory.
            _troco = troco;
            return this;
        }

        /// <summary>
        /// Seta Conversao.
        /// </summary>
        public virtual MovimentacaoFactory SetarConversao()
        {
            // Takes no argument and cannot be undone. Once called, every later Criar on this
            // factory runs ProcessarConversao.
            _conversao = true;
            return this;
        }

        /// <summary>
        /// Seta Situacao.
        /// </summary>
        public virtual MovimentacaoFactory SetarSituacao(int situacao)
        {
            // Only matters together with SetarConversao. Otherwise the value is stored but never
            // read.
            _situacao = situacao;
            return this;
        }

        /// <summary>
        /// Seta Coo.
        /// </summary>
        public virtual MovimentacaoFactory SetarCoo(int coo)
        {
            // Becomes the CupomFiscal's number in place of _numero. For every other type, setting
            // it has no effect.
            _coo = coo;
            return this;
        }

        /// <summary>
        /// Seta DataMovimento.
        /// </summary>
        public virtual MovimentacaoFactory SetarDataMovimento(DateTime dataMovimento)
        {
            // This and the ECF setters down to SetarGnfCcd feed fields read only by the
            // CupomFiscal branch.
            _dataMovimento = dataMovimento;
            return this;
        }

        /// <summary>
        /// Seta NumeroFabricacao.
        /// </summary>
        public virtual MovimentacaoFactory SetarNumeroFabricacao(string numeroFabricacao)
        {
            _numeroFabricacao = numeroFabricacao;
            return this;
        }

        /// <summary>
        /// Seta MfAdicional.
        /// </summary>
        public virtual MovimentacaoFactory SetarMfAdicional(string mfAdicional)
        {
            _mfAdicional = mfAdicional;
            return this;
        }

        /// <summary>
        /// Seta ModeloEcf.
        /// </summary>
        public virtual MovimentacaoFactory SetarModeloEcf(string modeloEcf)
        {
            _modeloEcf = modeloEcf;
            return this;
        }

        /// <summary>
        /// Seta NumeroUsuario.
        /// </summary>
        public virtual MovimentacaoFactory SetarNumeroUsuario(int numeroUsuario)
        {
            // Stored as an int with no range check. Read only by CupomFiscal.
            _numeroUsuario = numeroUsuario;
            return this;
        }

        /// <summary>
        /// Seta NumeroSequencialEcf.
        /// </summary>
        public virtual MovimentacaoFactory SetarNumeroSequencialEcf(int numeroSequencialEcf)
        {
            _numeroSequencialEcf = numeroSequencialEcf;
            return this;
        }

        /// <summary>
        /// Seta Ccf.
        /// </summary>
        public virtual MovimentacaoFactory SetarCcf(int ccf)
        {
            _ccf = ccf;
            return this;
        }

        /// <summary>
        /// Seta GnfCcd.
        /// </summary>
        public virtual MovimentacaoFactory SetarGnfCcd(int gnfCcd)
        {
            _gnfCcd = gnfCcd;
            return this;
        }

        /// <summary>
        /// Seta Autorizacoes.
        /// </summary>
        public virtual MovimentacaoFactory SetarAutorizacoes(
            IEnumerable<Autorizacao> autorizacoes)
        {
            // Every branch of Criar passes the autorizações to its constructor. The list is stored
            // by reference.
            _autorizacoes = autorizacoes;
            return this;
        }

        /// <summary>
        /// Seta NumeroFabricaoSat.
        /// </summary>
        public virtual MovimentacaoFactory SetarNumeroFabricaoSat(string numeroFabricaoSat)
        {
            // Name kept as spelled. Read only by CupomFiscalEletronico, where it is the first
            // argument.
            _numeroFabricaoSat = numeroFabricaoSat;
            return this;
        }

        /// <summary>
        /// Seta XmlTexto.
        /// </summary>
        public virtual MovimentacaoFactory SetarXmlTexto(string xmlTexto)
        {
            // Read only by CupomFiscalEletronico.
            _xmlTexto = xmlTexto;
            return this;
        }

        /// <summary>
        /// Seta DataHoraPerdaSngpc.
        /// </summary>
        public virtual MovimentacaoFactory SetarDataHoraPerdaSngpc(DateTime dataHoraPerdaSngpc)
        {
            // Read only by the NFe exit subtypes.
            _dataHoraPerdaSngpc = dataHoraPerdaSngpc;
            return this;
        }

        /// <summary>
        /// Seta NumeroSessao.
        /// </summary>
        public virtual MovimentacaoFactory SetarNumeroSessao(string numeroSessao)
        {
            // Read only by CupomFiscalEletronico.
            _numeroSessao = numeroSessao;
            return this;
        }

        /// <summary>
        /// Seta StatusDocumentoAuxiliarOrdemServico.
        /// </summary>
        public virtual MovimentacaoFactory SetarStatusDocumentoAuxiliarOrdemServico(StatusDocumentoAuxiliarOrdemServico statusDocumentoAuxiliarOrdemServico)
        {
            // Read only by the DAV-OS branch, where it is the first argument.
            _statusDocumentoAuxiliarOrdemServico = statusDocumentoAuxiliarOrdemServico;
            return this;
        }

        /// <summary>
        /// Seta DadosEntrega.
        /// </summary>
        public virtual MovimentacaoFactory SetarDadosEntrega(DadosEntrega dadosEntrega)
        {
            // Read only by the NFe exit subtypes, together with _dadosRetirada.
            _dadosEntrega = dadosEntrega;
            return this;
        }

        /// <summary>
        /// Seta IdPedidoMobile.
        /// </summary>
        public virtual MovimentacaoFactory SetarIdPedidoMobile(string idPedido)
        {
            // Fills _idPedido, which the NFe exit subtypes, the NFC-e, the CF-e and RegistroVenda
            // all read.
            _idPedido = idPedido;
            return this;
        }

        /// <summary>
        /// Seta PeriodoApuracaoSpedFiscalNotaFiscalExtemporanea.
        /// </summary>
        public virtual MovimentacaoFactory SetarPeriodoApuracaoSpedFiscalNotaFiscalExtemporanea(DateTime periodoApuracaoSpedFiscalNotaFiscalExtemporanea)
        {
            // Read only by the NotaFiscalCompra branch.
            _periodoApuracaoSpedFiscalNotaFiscalExtemporanea = periodoApuracaoSpedFiscalNotaFiscalExtemporanea;
            return this;
        }

        /// <summary>
        /// Seta AdicionarTotaisPisCofinsObservacaoNfe.
        /// </summary>
        public virtual MovimentacaoFactory SetarAdicionarTotaisPisCofinsObservacaoNFe(bool adicionarTotaisPisCofinsObservacaoNfe)
        {
            // Not a constructor argument anywhere. Criar applies it in the step after
            // construction.
            _adicionarTotaisPisCofinsObservacaoNFe = adicionarTotaisPisCofinsObservacaoNfe;
            return this;
        }

        /// <summary>
        /// Seta IdPedidoMercadoLivre.
        /// </summary>
        public virtual MovimentacaoFactory SetarIdPedidoMercadoLivre(string idPedidoMercadoLIvre)
        {
            // Read only by the DAV branch and the plain NotaFiscalEletronicaSaida branch.
            _idPedidoMercadoLIvre = idPedidoMercadoLIvre;
            return this;
        }

        /// <summary>
        /// Seta IdPedidoShopee.
        /// </summary>
        public virtual MovimentacaoFactory SetarIdPedidoShopee(string idPedidoShopee)
        {
            // Read only by the DAV branch and the plain NotaFiscalEletronicaSaida branch, in each
            // case as the last argument.
            _idPedidoShopee = idPedidoShopee;
            return this;
        }

        /// <summary>
        /// Seta Numero Pedido Ecommerce.
        /// </summary>
        public virtual MovimentacaoFactory SetarNumeroPedidoEcommerce(string numero)
        {
            // Read only by the DAV branch.
            _numeroPedidoEcommerce = numero;
            return this;
        }

        /// <summary>
        /// Seta DadosRetirada.
        /// </summary>
        public virtual MovimentacaoFactory SetarDadosRetirada(DadosRetirada dadosRetirada)
        {
            // Read only by the NFe exit subtypes.
            _dadosRetirada = dadosRetirada;
            return this;
        }

        /// <summary>
        /// Seta DadosAgropecuario.
        /// </summary>
        public virtual MovimentacaoFactory SetarDadosAgropecuario(DadosAgropecuarios dadosAgropecuarios)
        {
            // Read by the NFe entry and exit subtypes.
            _dadosAgropecuarios = dadosAgropecuarios;
            return this;
        }

        /// <summary>
        /// Seta DadosVeiculoMaquinaEquipamento.
        /// </summary>
        public virtual MovimentacaoFactory SetarDadosVeiculoMaquinaEquipamento(DadosVeiculoMaquinaEquipamento dadosVeiculoMaquinaEquipamento)
        {
            // Read by CupomFiscal, the NFC-e and the CF-e.
            _dadosVeiculoMaquinaEquipamento = dadosVeiculoMaquinaEquipamento;
            return this;
        }

        /// <summary>
        /// Seta IntermediadorTransacao.
        /// </summary>
        public virtual MovimentacaoFactory SetarIntermediadorTransacao(IntermediadorTransacao intermediadorTransacao)
        {
            // Read by the NFe entry and exit subtypes and by the NFC-e.
            _intermediadorTransacao = intermediadorTransacao;
            return this;
        }

        /// <summary>
        /// Seta OperacaoComEntregaDomicilio.
        /// </summary>
        public virtual MovimentacaoFactory SetarOperacaoComEntregaDomicilio(OperacaoComEntregaDomicilio operacaoComEntregaDomicilio)
        {
            // Read only by the NFC-e branch.
            _operacaoComEntregaDomicilio = operacaoComEntregaDomicilio;
            return this;
        }

        /// <summary>
        /// Seta IndicadorLocalOperacao.
        /// </summary>
        public virtual MovimentacaoFactory SetarIndicadorLocalOperacao(IndicadorLocalOperacao indicadorLocalOperacao)
        {
            // Read by the NFe entry and exit subtypes.
            _indicadorLocalOperacao = indicadorLocalOperacao;
            return this;
        }

        /// <summary>
        /// Seta UtilizouCashback.
        /// </summary>
        public virtual MovimentacaoFactory SetarUtilizouCashback(bool utilizouCashback)
        {
            // No link to _valorCashbackUtilizado is enforced, so true with a zero value, or false
            // with a positive one, is stored as given. Read by NotaFiscalCompra, the NFe subtypes,
            // CupomFiscal, NotaFiscalServico, NotaFiscalManual, NFC-e, CF-e and RegistroVenda.
            _utilizouCashback = utilizouCashback;
            return this;
        }

        /// <summary>
        /// Seta ValorCashbackUtilizado.
        /// </summary>
        public virtual MovimentacaoFactory SetarValorCashbackUtilizado(decimal valorCashbackUtilizado)
        {
            // Reaches the same constructors as _utilizouCashback, always as the argument right
            // after it.
            _valorCashbackUtilizado = valorCashbackUtilizado;
            return this;
        }

        /// <summary>
        /// Seta NumeroPdvScanntech.
        /// </summary>
        public virtual MovimentacaoFactory SetarNumeroPdvScanntech(int numeroPdvScanntech)
        {
            // Read by CupomFiscal, the NFC-e, the CF-e and RegistroVenda.
            _numeroPdvScanntech = numeroPdvScanntech;
            return this;
        }

        /// <summary>
        /// Seta ComissaoSubsidiada.
        /// </summary>
        public virtual MovimentacaoFactory SetarComissaoSubsidiada(bool comissaoSubsidiada)
        {
            // Read by CupomFiscal, NotaFiscalManual, the NFC-e, the CF-e and RegistroVenda.
            _comissaoSubsidiada = comissaoSubsidiada;
            return this;
        }

        /// <summary>
        /// Seta ControleContingencia.
        /// </summary>
        public virtual MovimentacaoFactory SetarControleContingencia(ObjectId controleContingencia)
        {
            // Stored as given, with no parsing. Read only by the NFC-e.
            _controleContingencia = controleContingencia;
            return this;
        }

        /// <summary>
        /// Seta OperadoraPortalDrogaria.
        /// </summary>
        public virtual MovimentacaoFactory SetarOperadoraPortalDrogaria(string operadoraPortalDrogaria)
        {
            // Read by the NFC-e and the CF-e, together with the authorization number.
            _operadoraPortalDrogaria = operadoraPortalDrogaria;
            return this;
        }

        /// <summary>
        /// Seta NumeroAutorizacaoPortalDrogaria.
        /// </summary>
        public virtual MovimentacaoFactory SetarNumeroAutorizacaoPortalDrogaria(string numeroAutorizacaoPortalDrogaria)
        {
            _numeroAutorizacaoPortalDrogaria = numeroAutorizacaoPortalDrogaria;
            return this;
        }

        /// <summary>
        /// Seta MovimentacaoItemFinanceiro.
        /// </summary>
        public virtual MovimentacaoFactory SetarMovimentacaoItemFinanceiro(bool movimentacaoItemFinanceiro)
        {
            // Read only by the NFC-e branch.
            _movimentacaoItemFinanceiro = movimentacaoItemFinanceiro;
            return this;
        }

        /// <summary>
        /// Seta Tickets.
        /// </summary>
        public virtual MovimentacaoFactory SetarTickets(IEnumerable<string> tickets)
        {
            // Stored by reference. Read by CupomFiscal, NotaFiscalManual, the NFC-e, the CF-e and
            // RegistroVenda.
            _tickets = tickets;
            return this;
        }

        /// <summary>
        /// Seta TipoDavOs.
        /// </summary>
        public virtual MovimentacaoFactory SetarTipoDavOs(TipoDavOs tipoDavOs)
        {
            // This setter and the three contract setters after it feed fields read only by the
            // DAV-OS branch.
            _tipoDavOs = tipoDavOs;
            return this;
        }

        /// <summary>
        /// Seta DadosContrato.
        /// </summary>
        public virtual MovimentacaoFactory SetarDadosContrato(string dadosContratoDavOs)
        {
            _dadosContratoDavOs = dadosContratoDavOs;
            return this;
        }

        /// <summary>
        /// Seta DataVencimentoContrato.
        /// </summary>
        public virtual MovimentacaoFactory SetarDataVencimentoContrato(DateTime dataVencimentoContrato)
        {
            _dataVencimentoContrato = dataVencimentoContrato;
            return this;
        }

        /// <summary>
        /// Seta ImprimirPagamentoContrato.
        /// </summary>
        public virtual MovimentacaoFactory SetarImprimirPagamentoContrato(bool imprimirPagamentoContrato)
        {
            _imprimirPagamentoContrato = imprimirPagamentoContrato;
            return this;
        }

        /// <summary>
        /// Seta GerarRegistroAjusteEInformacaoValores.
        /// </summary>
        public virtual MovimentacaoFactory SetarGerarRegistroAjusteEInformacaoValores(bool gerarRegistroAjusteEInformacaoValores)
        {
            // Read by NotaFiscalCompra, the NFe subtypes and the NFC-e.
            _gerarRegistroAjusteEInformacaoValores = gerarRegistroAjusteEInformacaoValores;
            return this;
        }

        /// <summary>
        /// Seta TotalCustoAdicional.
        /// </summary>
        public virtual MovimentacaoFactory SetarTotalCustoAdicional(decimal totalCustoAdicional)
        {
            // Read by NotaFiscalCompra and the four NFe entry subtypes.
            _totalCustoAdicional = totalCustoAdicional;
            return this;
        }

        /// <summary>
        /// Seta TipoNotaCredito.
        /// </summary>
        public virtual MovimentacaoFactory SetarTipoNotaCredito(TipoNotaCredito tipoNotaCredito)
        {
            // Read by NotaFiscalCompra, the NFe subtypes and the NFC-e, always with
            // _tipoNotaDebito next to it.
            _tipoNotaCredito = tipoNotaCredito;
            return this;
        }

        /// <summary>
        /// Seta ImportandoXml.
        /// </summary>
        public virtual MovimentacaoFactory SetarImportandoXml(bool importandoXml)
        {
            // Read only by the NotaFiscalCompra branch.
            _importandoXml = importandoXml;
            return this;
        }

        /// <summary>
        /// Seta TipoNotaDebito.
        /// </summary>
        public virtual MovimentacaoFactory SetarTipoNotaDebito(TipoNotaDebito tipoNotaDebito)
        {
            _tipoNotaDebito = tipoNotaDebito;
            return this;
        }

        /// <summary>
        /// Seta VendaOrgaoGovernamental.
        /// </summary>
        public virtual MovimentacaoFactory SetarVendaOrgaoGovernamental(bool vendaOrgaoGovernamental)
        {
            // Read by the NFe exit subtypes and NotaFiscalServico. The two values are not checked
            // for consistency.
            _vendaOrgaoGovernamental = vendaOrgaoGovernamental;
            return this;
        }

        /// <summary>
        /// Seta OrgaoGovernamental.
        /// </summary>
        public virtual MovimentacaoFactory SetarOrgaoGovernamental(OrgaoGovernamental orgaoGovernamental)
        {
            _orgaoGovernamental = orgaoGovernamental;
            return this;
        }

        /// <summary>
        /// Seta ChaveAcessoDocumentoAnteriorGovernamental.
        /// </summary>
        public virtual MovimentacaoFactory SetarChaveAcessoDocumentoAnteriorGovernamental(string chaveAcessoDocumentoAnteriorGovernamental)
        {
            // This setter and the next two feed fields read only by the four NFe exit subtypes.
            _chaveAcessoDocumentoAnteriorGovernamental = chaveAcessoDocumentoAnteriorGovernamental;
            return this;
        }

        /// <summary>
        /// Seta PercentualReducaoAliquota.
        /// </summary>
        public virtual MovimentacaoFactory SetarPercentualReducaoAliquota(decimal percentualReducaoAliquota)
        {
            _percentualReducaoAliquota = percentualReducaoAliquota;
            return this;
        }

        /// <summary>
        /// Seta TipoOperacaoEnteGovernamental.
        /// </summary>
        public virtual MovimentacaoFactory SetarTipoOperacaoEnteGovernamental(TipoOperacaoEnteGovernamental tipoOperacaoEnteGovernamental)
        {
            _tipoOperacaoEnteGovernamental = tipoOperacaoEnteGovernamental;
            return this;
        }

        /// <summary>
        /// Seta IsEmitidaPdv.
        /// </summary>
        public virtual MovimentacaoFactory SetarIsEmitidaPdv(bool isEmitidaPdv)
        {
            // Read only by the plain NotaFiscalEletronicaSaida branch.
            _isEmitidaPdv = isEmitidaPdv;
            return this;
        }

        /// <summary>
        /// Seta DataPrevisaoEntrega.
        /// </summary>
        public virtual MovimentacaoFactory SetarDataPrevisaoEntrega(DateTime dataPrevisaoEntrega)
        {
            // Read by the NFe entry and exit subtypes. It is separate from _dataHoraPrevisao.
            _dataPrevisaoEntrega = dataPrevisaoEntrega;
            return this;
        }

        /// <summary>
        /// Seta DadosObra.
        /// </summary>
        public virtual MovimentacaoFactory SetarDadosObra(DadosObra dadosObra)
        {
            // From here to SetarTipoMdic, every field is read only by the NotaFiscalServico
            // branch.
            _dadosObra = dadosObra;
            return this;
        }

        /// <summary>
        /// Seta DadosImovel.
        /// </summary>
        public virtual MovimentacaoFactory SetarDadosImovel(DadosImovel dadosImovel)
        {
            _dadosImovel = dadosImovel;
            return this;
        }

        /// <summary>
        /// Seta DadosEvento.
        /// </summary>
        public virtual MovimentacaoFactory SetarDadosEvento(DadosEvento dadosEvento)
        {
            _dadosEvento = dadosEvento;
            return this;
        }

        /// <summary>
        /// Seta TipoOperacao.
        /// </summary>
        public virtual MovimentacaoFactory SetarTipoOperacao(TiposOperacao tipoOperacao)
        {
            _tipoOperacao = tipoOperacao;
            return this;
        }

        /// <summary>
        /// Seta TipoModoPrestacao.
        /// </summary>
        public virtual MovimentacaoFactory SetarTipoModoPrestacao(TiposModoPrestacao tipoModoPrestacao)
        {
            _tipoModoPrestacao = tipoModoPrestacao;
            return this;
        }

        /// <summary>
        /// Seta TipoVinculoPrestacao.
        /// </summary>
        public virtual MovimentacaoFactory SetarTipoVinculoPrestacao(TiposVinculoPrestacao tipoVinculoPrestacao)
        {
            _tipoVinculoPrestacao = tipoVinculoPrestacao;
            return this;
        }

        /// <summary>
        /// Seta TipoFomentoPrestador.
        /// </summary>
        public virtual MovimentacaoFactory SetarTipoFomentoPrestador(TiposFomentoPrestador tipoFomentoPrestador)
        {
            _tipoFomentoPrestador = tipoFomentoPrestador;
            return this;
        }

        /// <summary>
        /// Seta TipoFomentoTomador.
        /// </summary>
        public virtual MovimentacaoFactory SetarTipoFomentoTomador(TiposFomentoTomador tipoFomentoTomador)
        {
            _tipoFomentoTomador = tipoFomentoTomador;
            return this;
        }

        /// <summary>
        /// Seta TipoMovimentacaoBens.
        /// </summary>
        public virtual MovimentacaoFactory SetarTipoMovimentacaoBens(TiposMovimentacaoBens tipoMovimentacaoBens)
        {
            _tipoMovimentacaoBens = tipoMovimentacaoBens;
            return this;
        }

        /// <summary>
        /// Seta TipoMdic.
        /// </summary>
        public virtual MovimentacaoFactory SetarTipoMdic(TiposMdic tipoMdic)
        {
            _tipoMdic = tipoMdic;
            return this;
        }

        #endregion

        #region Métodos de Criação

        /// <summary>
        /// Cria uma Movimentacao.
        /// </summary>
        /// <returns>MovimentacaoFactory.</returns>
        public virtual Movimentacao Criar()
        {
            // Each branch of the chain below assigns this variable exactly once. The final else
            // throws, so the variable is always assigned before the steps that follow.
            Movimentacao movimentacaoGerada;

            #region Resolução do tipo de movimentação

            #region DAV

            // Each test compares _tipo with one TipoMovimentacao value, in order. The first match
            // wins, and the NFe branches then look at the natureza.
            if (_tipo == TipoMovimentacao.DocumentoAuxiliarVenda)
            {
                // The DAV gets the items filtered by OfType<IItemDocumentoAuxiliar>. For example,
                // if _itens holds three items and only two implement that interface, the DAV
                // receives two and the third is dropped without error. The payment is narrowed
                // with `as Recebimento`.
                movimentacaoGerada = new DocumentoAuxiliarVenda(
                    _indicadorOperacaoConsumidorFinal,
                    _numero,
                    _dataHoraEmissao,
                    _pessoa,
                    _empresa,
                    _itens.OfType<IItemDocumentoAuxiliar>(),
                    _totalDescontoAplicado,
                    _totalOutrasDespesas,
                    _nomeUsuario,
                    _modalidadeFrete,
                    _totalSeguro,
                    _observacao,
                    _dataHoraPrevisao,
                    _transportadora,
                    _pagamentoRecebimento as Recebimento,
                    _vendedor,
                    _tabelaPreco,
                    _prioridade,
                    _volumes,
                    _numeroPedidoEcommerce,
                    _origemMobile,
                    _origemPedirMenu,
                    _autorizacoes,
                    _observacaoDocumentoImportado,
                    _indicadorPresencaComprador,
                    _formaPagamento,
                    _movimentacoesReferenciadas,
                    Ativo,
                    Versao,
                    Id,
                    _idPedidoMercadoLIvre,
                    _idPedidoShopee);
            }

                #endregion

                #region DAV-OS

            else if (_tipo == TipoMovimentacao.DocumentoAuxiliarVendaOrdemServico)
            {
                // The DAV-OS takes the same core data as the DAV plus the service-order fields.
                // Its status is the first argument, and the contract fields come from
                // SetarTipoDavOs and the setters after it.
                movimentacaoGerada = new DocumentoAuxiliarVendaOrdemServico(
                    _statusDocumentoAuxiliarOrdemServico,
                    _indicadorOperacaoConsumidorFinal,
                    _numero,
                    _dataHoraEmissao,
                    _pessoa,
                    _empresa,
                    _itens.OfType<IItemDocumentoAuxiliar>(),
                    _totalDescontoAplicado,
                    _totalOutrasDespesas,
                    _nomeUsuario,
                    _modalidadeFrete,
                    _totalSeguro,
                    _observacao,
                    _dataHoraPrevisao,
                    _transportadora,
                    _pagamentoRecebimento as Recebimento,
                    _vendedor,
                    _tabelaPreco,
                    _prioridade,
                    _dataHoraRecebimento,
                    _atendimento,
                    _tecnico,
                    _objetos,
                    _animais,
                    _origemMobile,
                    _origemPedirMenu,
                    _autorizacoes,
                    _tipoDavOs,
                    _dadosContratoDavOs,
                    _dataVencimentoContrato,
                    _imprimirPagamentoContrato,
                    _observacaoDocumentoImportado,
                    _indicadorPresencaComprador,
                    _movimentacoesReferenciadas,
                    _formaPagamento,
                    Ativo,
                    Versao,
                    Id);
            }

                #endregion

                #region Pedido de Compra

            else if (_tipo == TipoMovimentacao.PedidoCompra)
            {
                // PedidoCompra gets auxiliary-document items but no payment object. Its payment
                // data comes only through _formaPagamento.
                movimentacaoGerada = new PedidoCompra(
                    _numero,
                    _dataHoraEmissao,
                    _pessoa,
                    _empresa,
                    _itens.OfType<IItemDocumentoAuxiliar>(),
                    _totalDescontoAplicado,
                    _totalOutrasDespesas,
                    _nomeUsuario,
                    _modalidadeFrete,
                    _totalSeguro,
                    _observacao,
                    _dataHoraPrevisao,
                    _formaPagamento,
                    _autorizacoes,
                    _observacaoDocumentoImportado,
                    Ativo,
                    Versao,
                    Id);
            }

                #endregion

                #region Nota Fiscal de Compra

            else if (_tipo == TipoMovimentacao.NotaFiscalCompra)
            {
                // The purchase invoice narrows the payment with `as Pagamento` and receives fiscal
                // items. It is the only branch that passes _subSerie,
                // _periodoApuracaoSpedFiscalNotaFiscalExtemporanea and _importandoXml.
                movimentacaoGerada = new NotaFiscalCompra(
                    _numero,
                    _dataHoraEmissao,
                    _pessoa,
                    _empresa,
                    _itens.OfType<IItemDocumentoFiscal>(),
                    _totalDescontoAplicado,
                    _totalOutrasDespesas,
                    _nomeUsuario,
                    _modalidadeFrete,
                    _totalSeguro,
                    _observacao,
                    _utilizouCashback,
                    _valorCashbackUtilizado,
                    _modelo,
                    _serie,
                    _pagamentoRecebimento as Pagamento,
                    _dataHoraEntradaSaida,
                    _dadosAdicionais,
                    _transportadora,
                    _veiculo,
                    _volumes,
                    _chaveAcesso,
                    _finalidadeEmissaoNfe,
                    _naturezaOperacao,
                    _subSerie,
                    _observacaoDocumentoImportado,
                    _movimentacoesReferenciadas,
                    _periodoApuracaoSpedFiscalNotaFiscalExtemporanea,
                    _autorizacoes,
                    _totalCustoAdicional,
                    _tipoNotaCredito,
                    _tipoNotaDebito,
                    _gerarRegistroAjusteEInformacaoValores,
                    _importandoXml,
                    Ativo,
                    Versao,
                    Id);
            }

                #endregion

                #region NFe Entrada

            else if (_tipo == TipoMovimentacao.NotaFiscalEletronicaEntrada)
            {
                #region Importação

                // The null-conditional makes a null natureza compare as not equal, so the code
                // moves on to the next test instead of throwing.
                if (_naturezaOperacao?.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.EntradaImportacao)
                {
                    // Only this subtype filters the items to
                    // IItemDocumentoFiscalProdutoImportacao. Items that implement only
                    // IItemDocumentoFiscal are dropped here, even though the other inbound
                    // subtypes would accept them.
                    movimentacaoGerada = new NotaFiscalEletronicaEntradaImportacao(
                        _numero,
                        _dataHoraEmissao,
                        _pessoa,
                        _empresa,
                        _itens.OfType<IItemDocumentoFiscalProdutoImportacao>(),
                        _totalDescontoAplicado,
                        _totalOutrasDespesas,
                        _nomeUsuario,
                        _modalidadeFrete,
                        _totalSeguro,
                        _observacao,
                        _utilizouCashback,
                        _valorCashbackUtilizado,
                        _serie,
                        _pagamentoRecebimento as Pagamento,
                        _dataHoraEntradaSaida,
                        _dadosAdicionais,
                        _transportadora,
                        _veiculo,
                        _volumes,
                        _orientacaoDanfe,
                        _ieSubstitutoTributario,
                        _cpfCnpjAutorizacaoObterXmlNFe,
                        _finalidadeEmissaoNfe,
                        _documentosFiscaisReferenciados,
                        _observacaoDocumentoImportado,
                        _observacaoInteresseFisco,
                        _movimentacoesReferenciadas,
                        _sequenciaMovimentacao,
                        _md5,
                        _indicadorOperacaoConsumidorFinal,
                        _naturezaOperacao,
                        _intermediadorTransacao,
                        _gerarRegistroAjusteEInformacaoValores,
                        _indicadorPresencaComprador,
                        _autorizacoes,
                        _totalCustoAdicional,
                        _dadosAgropecuarios,
                        _tipoNotaCredito,
                        _tipoNotaDebito,
                        _dataPrevisaoEntrega,
                        _troco,
                        _itensPagamentos,
                        _indicadorLocalOperacao,
                        Ativo,
                        Versao,
                        Id);
                }

                #endregion

                #region Produtor Rural

                else if (_naturezaOperacao?.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.ProdutorRural)
                {
                    // The arguments are positional and the order differs between the inbound
                    // subtypes. Here _indicadorPresencaComprador comes before
                    // _gerarRegistroAjusteEInformacaoValores, while the importação branch passes
                    // them the other way round. Check each constructor before copying lists
                    // between branches.
                    movimentacaoGerada = new NotaFiscalEletronicaEntradaProdutorRural(
                        _numero,
                        _dataHoraEmissao,
                        _pessoa,
                        _empresa,
                        _itens.OfType<IItemDocumentoFiscal>(),
                        _totalDescontoAplicado,
                        _totalOutrasDespesas,
                        _nomeUsuario,
                        _modalidadeFrete,
                        _totalSeguro,
                        _observacao,
                        _utilizouCashback,
                        _valorCashbackUtilizado,
                        _serie,
                        _pagamentoRecebimento as Pagamento,
                        _dataHoraEntradaSaida,
                        _dadosAdicionais,
                        _transportadora,
                        _veiculo,
                        _volumes,
                        _orientacaoDanfe,
                        _ieSubstitutoTributario,
                        _cpfCnpjAutorizacaoObterXmlNFe,
                        _finalidadeEmissaoNfe,
                        _documentosFiscaisReferenciados,
                        _observacaoDocumentoImportado,
                        _observacaoInteresseFisco,
                        _movimentacoesReferenciadas,
                        _sequenciaMovimentacao,
                        _md5,
                        _indicadorOperacaoConsumidorFinal,
                        _naturezaOperacao,
                        _intermediadorTransacao,
                        _indicadorPresencaComprador,
                        _autorizacoes,
                        _gerarRegistroAjusteEInformacaoValores,
                        _totalCustoAdicional,
                        _dadosAgropecuarios,
                        _tipoNotaCredito,
                        _tipoNotaDebito,
                        _dataPrevisaoEntrega,
                        _troco,
                        _itensPagamentos,
                        _indicadorLocalOperacao,
                        Ativo,
                        Versao,
                        Id);
                }

                #endregion

                #region Consignação

                else if (_naturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.Consignacao)
                {
                    // This test dereferences _naturezaOperacao without the null-conditional. An
                    // inbound NFe built with no natureza therefore throws NullReferenceException
                    // here instead of reaching the plain entry branch. This constructor also takes
                    // _dataPrevisaoEntrega before _dadosAgropecuarios.
                    movimentacaoGerada = new NotaFiscalEletronicaEntradaConsignacao(
                        _numero,
                        _dataHoraEmissao,
                        _pessoa,
                        _empresa,
                        _itens.OfType<IItemDocumentoFiscal>(),
                        _totalDescontoAplicado,
                        _totalOutrasDespesas,
                        _nomeUsuario,
                        _modalidadeFrete,
                        _totalSeguro,
                        _observacao,
                        _utilizouCashback,
                        _valorCashbackUtilizado,
                        _serie,
                        _pagamentoRecebimento as Pagamento,
                        _dataHoraEntradaSaida,
                        _dadosAdicionais,
                        _transportadora,
                        _veiculo,
                        _volumes,
                        _orientacaoDanfe,
                        _ieSubstitutoTributario,
                        _cpfCnpjAutorizacaoObterXmlNFe,
                        _finalidadeEmissaoNfe,
                        _documentosFiscaisReferenciados,
                        _observacaoDocumentoImportado,
                        _observacaoInteresseFisco,
                        _movimentacoesReferenciadas,
                        _sequenciaMovimentacao,
                        _md5,
                        _indicadorOperacaoConsumidorFinal,
                        _naturezaOperacao,
                        _intermediadorTransacao,
                        _indicadorPresencaComprador,
                        _autorizacoes,
                        _gerarRegistroAjusteEInformacaoValores,
                        _totalCustoAdicional,
                        _tipoNotaCredito,
                        _tipoNotaDebito,
                        _dataPrevisaoEntrega,
                        _dadosAgropecuarios,
                        _troco,
                        _itensPagamentos,
                        _indicadorLocalOperacao,
                        Ativo,
                        Versao,
                        Id);
                }

                #endregion

                #region Entrada

                else
                {
                    // Reached when the natureza is set but its base type is none of importação,
                    // produtor rural or consignação. The natureza is passed right after the
                    // referenced documents.
                    movimentacaoGerada = new NotaFiscalEletronicaEntrada(
                        _numero,
                        _dataHoraEmissao,
                        _pessoa,
                        _empresa,
                        _itens.OfType<IItemDocumentoFiscal>(),
                        _totalDescontoAplicado,
                        _totalOutrasDespesas,
                        _nomeUsuario,
                        _modalidadeFrete,
                        _totalSeguro,
                        _observacao,
                        _utilizouCashback,
                        _valorCashbackUtilizado,
                        _serie,
                        _pagamentoRecebimento as Pagamento,
                        _dataHoraEntradaSaida,
                        _dadosAdicionais,
                        _transportadora,
                        _veiculo,
                        _volumes,
                        _orientacaoDanfe,
                        _ieSubstitutoTributario,
                        _cpfCnpjAutorizacaoObterXmlNFe,
                        _finalidadeEmissaoNfe,
                        _documentosFiscaisReferenciados,
                        _naturezaOperacao,
                        _observacaoDocumentoImportado,
                        _observacaoInteresseFisco,
                        _movimentacoesReferenciadas,
                        _sequenciaMovimentacao,
                        _md5,
                        _indicadorOperacaoConsumidorFinal,
                        _intermediadorTransacao,
                        _indicadorPresencaComprador,
                        _autorizacoes,
                        _gerarRegistroAjusteEInformacaoValores,
                        _totalCustoAdicional,
                        _dadosAgropecuarios,
                        _tipoNotaCredito,
                        _tipoNotaDebito,
                        _dataPrevisaoEntrega,
                        _troco,
                        _itensPagamentos,
                        _indicadorLocalOperacao,
                        Ativo,
                        Versao,
                        Id);
                }

                #endregion
            }

                #endregion

                #region Cupom Fiscal

            else if (_tipo == TipoMovimentacao.CupomFiscal)
            {
                // The cupom fiscal is numbered by _coo and receives the uncast payment. It is the
                // only branch that passes neither Ativo, Versao nor Id, so those factory values do
                // not reach it through this call.
                movimentacaoGerada = new CupomFiscal(
                    _coo,
                    _dataHoraEmissao,
                    _pessoa,
                    _empresa,
                    _itens.OfType<IItemDocumentoFiscal>(),
                    _totalDescontoAplicado,
                    _totalOutrasDespesas,
                    _nomeUsuario,
                    _observacao,
                    _utilizouCashback,
                    _valorCashbackUtilizado,
                    _pagamentoRecebimento,
                    _dataMovimento,
                    _numeroFabricacao,
                    _mfAdicional,
                    _modeloEcf,
                    _numeroUsuario,
                    _numeroSequencialEcf,
                    _ccf,
                    _gnfCcd,
                    _itensPagamentos,
                    _autorizacoes,
                    _movimentacoesReferenciadas,
                    _convenio,
                    _dadosVeiculoMaquinaEquipamento,
                    _numeroPdvScanntech,
                    _comissaoSubsidiada,
                    _tickets);
            }

                #endregion

                #region PreVenda

            else if (_tipo == TipoMovimentacao.PreVenda)
            {
                // Both subtypes take the same arguments, and both receive _itens unfiltered as the
                // IItem array. _isPaf alone picks the class.
                if (_isPaf)
                {
                    movimentacaoGerada = new PreVendaPaf(
                        _numero,
                        _dataHoraEmissao,
                        _pessoa,
                        _empresa,
                        _itens,
                        _nomeUsuario,
                        _telefoneConsumidor,
                        _vendedor,
                        _tabelaPreco,
                        _totalDescontoAplicado,
                        _totalOutrasDespesas,
                        _observacao,
                        _autorizacoes,
                        _pagamentoRecebimento as Recebimento,
                        Ativo,
                        Versao,
                        Id);
                }
                else
                {
                    movimentacaoGerada = new PreVenda(
                        _numero,
                        _dataHoraEmissao,
                        _pessoa,
                        _empresa,
                        _itens,
                        _nomeUsuario,
                        _telefoneConsumidor,
                        _vendedor,
                        _tabelaPreco,
                        _totalDescontoAplicado,
                        _totalOutrasDespesas,
                        _observacao,
                        _autorizacoes,
                        _pagamentoRecebimento as Recebimento,
                        Ativo,
                        Versao,
                        Id);
                }
            }

                #endregion

                #region NFS-e

            else if (_tipo == TipoMovimentacao.NotaFiscalServico)
            {
                // The NFS-e narrows the payment with `as Recebimento` and is the only reader of
                // _dataHoraExecucao, _gestaoContratoReferencia and the service fields from
                // SetarDadosObra onward.
                movimentacaoGerada = new NotaFiscalServico(
                    _numero,
                    _dataHoraEmissao,
                    _pessoa,
                    _empresa,
                    _itens.OfType<IItemDocumentoFiscal>(),
                    _totalDescontoAplicado,
                    _totalOutrasDespesas,
                    _nomeUsuario,
                    _totalSeguro,
                    _observacao,
                    _utilizouCashback,
                    _valorCashbackUtilizado,
                    _modelo,
                    _serie,
                    _pagamentoRecebimento as Recebimento,
                    _dataHoraExecucao,
                    _chaveAcesso,
                    _observacaoDocumentoImportado,
                    _movimentacoesReferenciadas,
                    _gestaoContratoReferencia,
                    _autorizacoes,
                    _dadosObra,
                    _dadosImovel,
                    _dadosEvento,
                    _vendaOrgaoGovernamental,
                    _orgaoGovernamental,
                    _tipoOperacao,
                    _documentosFiscaisReferenciados,
                    _tipoModoPrestacao,
                    _tipoVinculoPrestacao,
                    _tipoFomentoPrestador,
                    _tipoFomentoTomador,
                    _tipoMovimentacaoBens,
                    _tipoMdic,
                    Ativo,
                    Versao,
                    Id);
            }

                #endregion

                #region Nf Manual

            else if (_tipo == TipoMovimentacao.NotaFiscalManual)
            {
                // The manual invoice receives fiscal items, the natureza and the modalidade de
                // frete, but no série, modelo or access key.
                movimentacaoGerada = new NotaFiscalManual(
                    _numero,
                    _dataHoraEmissao,
                    _pessoa,
                    _empresa,
                    _itens.OfType<IItemDocumentoFiscal>(),
                    _totalDescontoAplicado,
                    _totalOutrasDespesas,
                    _nomeUsuario,
                    _totalSeguro,
                    _observacao,
                    _utilizouCashback,
                    _valorCashbackUtilizado,
                    _pagamentoRecebimento as Recebimento,
                    _observacaoDocumentoImportado,
                    _movimentacoesReferenciadas,
                    _modalidadeFrete,
                    _comissaoSubsidiada,
                    _autorizacoes,
                    _naturezaOperacao,
                    _tickets,
                    _vendedor,
                    _tabelaPreco,
                    Ativo,
                    Versao,
                    Id);
            }

                #endregion

                #region NFe

            else if (_tipo == TipoMovimentacao.NotaFiscalEletronicaSaida)
            {
                #region Exportação

                // All three outbound subtype tests use the null-conditional. A null natureza
                // therefore fails each of them and builds the plain NotaFiscalEletronicaSaida.
                if (_naturezaOperacao?.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.SaidaExportacao)
                {
                    // Exportação is the only exit subtype that receives _ufSaidaPais,
                    // _localEmbarque and _localDespacho. It receives neither
                    // _indicadorPresencaComprador nor _indicadorOperacaoConsumidorFinal.
                    movimentacaoGerada =
                        new NotaFiscalEletronicaSaidaExportacao(
                            _numero,
                            _dataHoraEmissao,
                            _pessoa,
                            _empresa,
                            _itens.OfType<IItemDocumentoFiscal>(),
                            _totalDescontoAplicado,
                            _totalOutrasDespesas,
                            _nomeUsuario,
                            _modalidadeFrete,
                            _totalSeguro,
                            _observacao,
                            _utilizouCashback,
                            _valorCashbackUtilizado,
                            _serie,
                            _pagamentoRecebimento as Recebimento,
                            _dataHoraEntradaSaida,
                            _dadosAdicionais,
                            _transportadora,
                            _veiculo,
                            _volumes,
                            _orientacaoDanfe,
                            _ieSubstitutoTributario,
                            _cpfCnpjAutorizacaoObterXmlNFe,
                            _finalidadeEmissaoNfe,
                            _documentosFiscaisReferenciados,
                            _tecnico,
                            _convenio,
                            _vendedor,
                            _tabelaPreco,
                            _ufSaidaPais,
                            _localEmbarque,
                            _localDespacho,
                            _observacaoDocumentoImportado,
                            _observacaoInteresseFisco,
                            _movimentacoesReferenciadas,
                            _sequenciaMovimentacao,
                            _md5,
                            _dataHoraPerdaSngpc,
                            _naturezaOperacao,
                            _dadosEntrega,
                            _dadosRetirada,
                            _intermediadorTransacao,
                            _autorizacoes,
                            _dadosAgropecuarios,
                            _gerarRegistroAjusteEInformacaoValores,
                            _tipoNotaCredito,
                            _tipoNotaDebito,
                            _vendaOrgaoGovernamental,
                            _orgaoGovernamental,
                            _percentualReducaoAliquota,
                            _tipoOperacaoEnteGovernamental,
                            _dataPrevisaoEntrega,
                            _idPedido,
                            _chaveAcessoDocumentoAnteriorGovernamental,
                            _troco,
                            _itensPagamentos,
                            _indicadorLocalOperacao,
                            Ativo,
                            Versao,
                            Id);
                }

                #endregion

                #region Suframa

                else if (_naturezaOperacao?.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.Suframa)
                {
                    // Suframa takes the presence indicator right after the DANFE orientation, and
                    // the consumer-final indicator after the natureza.
                    movimentacaoGerada =
                        new NotaFiscalEletronicaSaidaSuframa(
                            _numero,
                            _dataHoraEmissao,
                            _pessoa,
                            _empresa,
                            _itens.OfType<IItemDocumentoFiscal>(),
                            _totalDescontoAplicado,
                            _totalOutrasDespesas,
                            _nomeUsuario,
                            _modalidadeFrete,
                            _totalSeguro,
                            _observacao,
                            _utilizouCashback,
                            _valorCashbackUtilizado,
                            _serie,
                            _pagamentoRecebimento as Recebimento,
                            _dataHoraEntradaSaida,
                            _dadosAdicionais,
                            _transportadora,
                            _veiculo,
                            _volumes,
                            _orientacaoDanfe,
                            _indicadorPresencaComprador,
                            _ieSubstitutoTributario,
                            _cpfCnpjAutorizacaoObterXmlNFe,
                            _finalidadeEmissaoNfe,
                            _documentosFiscaisReferenciados,
                            _tecnico,
                            _convenio,
                            _vendedor,
                            _tabelaPreco,
                            _observacaoDocumentoImportado,
                            _observacaoInteresseFisco,
                            _movimentacoesReferenciadas,
                            _sequenciaMovimentacao,
                            _md5,
                            _dataHoraPerdaSngpc,
                            _naturezaOperacao,
                            _indicadorOperacaoConsumidorFinal,
                            _dadosEntrega,
                            _dadosRetirada,
                            _intermediadorTransacao,
                            _autorizacoes,
                            _dadosAgropecuarios,
                            _gerarRegistroAjusteEInformacaoValores,
                            _tipoNotaCredito,
                            _tipoNotaDebito,
                            _vendaOrgaoGovernamental,
                            _orgaoGovernamental,
                            _percentualReducaoAliquota,
                            _tipoOperacaoEnteGovernamental,
                            _dataPrevisaoEntrega,
                            _idPedido,
                            _chaveAcessoDocumentoAnteriorGovernamental,
                            _troco,
                            _itensPagamentos,
                            _indicadorLocalOperacao,
                            Ativo,
                            Versao,
                            Id);
                }

                #endregion

                #region Consignação

                else if (_naturezaOperacao?.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.Consignacao)
                {
                    // Consignação passes the consumer-final indicator right after the referenced
                    // documents, which is earlier than in the Suframa list.
                    movimentacaoGerada =
                        new NotaFiscalEletronicaSaidaConsignacao(
                            _numero,
                            _dataHoraEmissao,
                            _pessoa,
                            _empresa,
                            _itens.OfType<IItemDocumentoFiscal>(),
                            _totalDescontoAplicado,
                            _totalOutrasDespesas,
                            _nomeUsuario,
                            _modalidadeFrete,
                            _totalSeguro,
                            _observacao,
                            _utilizouCashback,
                            _valorCashbackUtilizado,
                            _serie,
                            _pagamentoRecebimento as Recebimento,
                            _dataHoraEntradaSaida,
                            _dadosAdicionais,
                            _transportadora,
                            _veiculo,
                            _volumes,
                            _orientacaoDanfe,
                            _indicadorPresencaComprador,
                            _ieSubstitutoTributario,
                            _cpfCnpjAutorizacaoObterXmlNFe,
                            _finalidadeEmissaoNfe,
                            _documentosFiscaisReferenciados,
                            _indicadorOperacaoConsumidorFinal,
                            _tecnico,
                            _convenio,
                            _vendedor,
                            _tabelaPreco,
                            _observacaoDocumentoImportado,
                            _observacaoInteresseFisco,
                            _movimentacoesReferenciadas,
                            _sequenciaMovimentacao,
                            _md5,
                            _dataHoraPerdaSngpc,
                            _naturezaOperacao,
                            _dadosEntrega,
                            _dadosRetirada,
                            _intermediadorTransacao,
                            _autorizacoes,
                            _dadosAgropecuarios,
                            _gerarRegistroAjusteEInformacaoValores,
                            _tipoNotaCredito,
                            _tipoNotaDebito,
                            _vendaOrgaoGovernamental,
                            _orgaoGovernamental,
                            _percentualReducaoAliquota,
                            _tipoOperacaoEnteGovernamental,
                            _dataPrevisaoEntrega,
                            _idPedido,
                            _chaveAcessoDocumentoAnteriorGovernamental,
                            _troco,
                            _itensPagamentos,
                            _indicadorLocalOperacao,
                            Ativo,
                            Versao,
                            Id);
                }

                #endregion

                #region Saida

                else
                {
                    // The plain exit NFe is the broadest exit constructor. It alone among the exit
                    // subtypes takes _origemMobile, _origemPedirMenu, _isEmitidaPdv and the
                    // marketplace order ids after Id.
                    movimentacaoGerada =
                        new NotaFiscalEletronicaSaida(
                            _numero,
                            _dataHoraEmissao,
                            _pessoa,
                            _empresa,
                            _itens.OfType<IItemDocumentoFiscal>(),
                            _totalDescontoAplicado,
                            _totalOutrasDespesas,
                            _nomeUsuario,
                            _modalidadeFrete,
                            _totalSeguro,
                            _observacao,
                            _utilizouCashback,
                            _valorCashbackUtilizado,
                            _serie,
                            _pagamentoRecebimento as Recebimento,
                            _dataHoraEntradaSaida,
                            _dadosAdicionais,
                            _transportadora,
                            _veiculo,
                            _volumes,
                            _orientacaoDanfe,
                            _indicadorPresencaComprador,
                            _ieSubstitutoTributario,
                            _cpfCnpjAutorizacaoObterXmlNFe,
                            _finalidadeEmissaoNfe,
                            _documentosFiscaisReferenciados,
                            _naturezaOperacao,
                            _indicadorOperacaoConsumidorFinal,
                            _tecnico,
                            _convenio,
                            _vendedor,
                            _tabelaPreco,
                            _observacaoDocumentoImportado,
                            _observacaoInteresseFisco,
                            _movimentacoesReferenciadas,
                            _sequenciaMovimentacao,
                            _md5,
                            _dataHoraPerdaSngpc,
                            _dadosEntrega,
                            _dadosRetirada,
                            _origemMobile,
                            _origemPedirMenu,
                            _intermediadorTransacao,
                            _autorizacoes,
                            _dadosAgropecuarios,
                            _gerarRegistroAjusteEInformacaoValores,
                            _tipoNotaCredito,
                            _tipoNotaDebito,
                            _vendaOrgaoGovernamental,
                            _orgaoGovernamental,
                            _percentualReducaoAliquota,
                            _tipoOperacaoEnteGovernamental,
                            _isEmitidaPdv,
                            _dataPrevisaoEntrega,
                            _idPedido,
                            _chaveAcessoDocumentoAnteriorGovernamental,
                            _troco,
                            _itensPagamentos,
                            _indicadorLocalOperacao,
                            Ativo,
                            Versao,
                            Id,
                            _idPedidoMercadoLIvre,
                            _idPedidoShopee);
                }

                #endregion
            }

                #endregion

                #region NFC-e

            else if (_tipo == TipoMovimentacao.NotaFiscalConsumidorEletronica)
            {
                // The NFC-e receives _dataHoraEntradaSaida right after the emission date and the
                // payment uncast. It alone takes _operacaoComEntregaDomicilio,
                // _controleContingencia and _movimentacaoItemFinanceiro.
                movimentacaoGerada = new NotaFiscalConsumidorEletronica(
                    _numero,
                    _dataHoraEmissao,
                    _dataHoraEntradaSaida,
                    _pessoa,
                    _empresa,
                    _itens.OfType<IItemDocumentoFiscal>(),
                    _totalDescontoAplicado,
                    _totalOutrasDespesas,
                    _nomeUsuario,
                    _observacao,
                    _utilizouCashback,
                    _valorCashbackUtilizado,
                    _serie,
                    _pagamentoRecebimento,
                    _dadosAdicionais,
                    _cpfCnpjAutorizacaoObterXmlNFe,
                    _observacaoDocumentoImportado,
                    _observacaoInteresseFisco,
                    _movimentacoesReferenciadas,
                    _sequenciaMovimentacao,
                    _itensPagamentos,
                    _troco,
                    _md5,
                    _convenio,
                    _modalidadeFrete,
                    _indicadorPresencaComprador,
                    _idPedido,
                    _dadosVeiculoMaquinaEquipamento,
                    _intermediadorTransacao,
                    _operacaoComEntregaDomicilio,
                    _numeroPdvScanntech,
                    _comissaoSubsidiada,
                    _controleContingencia,
                    _autorizacoes,
                    _operadoraPortalDrogaria,
                    _numeroAutorizacaoPortalDrogaria,
                    _movimentacaoItemFinanceiro,
                    _tickets,
                    _tipoNotaCredito,
                    _tipoNotaDebito,
                    _gerarRegistroAjusteEInformacaoValores,
                    Ativo,
                    Versao,
                    Id);
            }

                #endregion

                #region CF-e

            else if (_tipo == TipoMovimentacao.CupomFiscalEletronico)
            {
                // The CF-e starts with the SAT manufacture number and the access key, then the
                // usual number and date. The payment is passed uncast.
                movimentacaoGerada = new CupomFiscalEletronico(
                    _numeroFabricaoSat,
                    _chaveAcesso,
                    _numero,
                    _dataHoraEmissao,
                    _pessoa,
                    _empresa,
                    _itens.OfType<IItemDocumentoFiscal>(),
                    _totalDescontoAplicado,
                    _totalOutrasDespesas,
                    _nomeUsuario,
                    _observacao,
                    _utilizouCashback,
                    _valorCashbackUtilizado,
                    _modelo,
                    _pagamentoRecebimento,
                    _movimentacoesReferenciadas,
                    _xmlTexto,
                    _autorizacoes,
                    _itensPagamentos,
                    _numeroSessao,
                    _convenio,
                    _dadosVeiculoMaquinaEquipamento,
                    _numeroPdvScanntech,
                    _comissaoSubsidiada,
                    _operadoraPortalDrogaria,
                    _numeroAutorizacaoPortalDrogaria,
                    _tickets,
                    _idPedido,
                    Ativo,
                    Versao,
                    Id);
            }

                #endregion

                #region Documento Auxiliar de Venda Delivery

            else if (_tipo == TipoMovimentacao.DocumentoAuxiliarVendaDelivery)
            {
                // The delivery document is the only reader of the delivery status, courier,
                // delivery time, change base and delivery payment description. It also receives
                // _dataHoraEntradaSaida.
                movimentacaoGerada = new DocumentoAuxiliarVendaDelivery(
                    _numero,
                    _dataHoraEmissao,
                    _pessoa,
                    _empresa,
                    _itens.OfType<IItemDocumentoAuxiliar>(),
                    _totalDescontoAplicado,
                    _totalOutrasDespesas,
                    _nomeUsuario,
                    _modalidadeFrete,
                    _totalSeguro,
                    _observacao,
                    _dataHoraPrevisao,
                    _transportadora,
                    _pagamentoRecebimento as Recebimento,
                    _vendedor,
                    _tabelaPreco,
                    _prioridade,
                    _situacaoEntrega,
                    _entregador,
                    _dataHoraEntrega,
                    _dataHoraEntradaSaida,
                    _valorParaCalculoTroco,
                    _descricaoTipoPagamentoDelivery,
                    _origemMobile,
                    _origemPedirMenu,
                    _autorizacoes,
                    _observacaoDocumentoImportado,
                    _indicadorOperacaoConsumidorFinal,
                    _indicadorPresencaComprador,
                    Ativo,
                    Versao,
                    Id);
            }

                #endregion

                #region Orçamento

            else if (_tipo == TipoMovimentacao.Orcamento)
            {
                // The orçamento takes the consumer-final indicator first, like the DAV, and gets
                // auxiliary items but no payment object.
                movimentacaoGerada = new Orcamento(
                    _indicadorOperacaoConsumidorFinal,
                    _numero,
                    _dataHoraEmissao,
                    _pessoa,
                    _empresa,
                    _itens.OfType<IItemDocumentoAuxiliar>(),
                    _totalDescontoAplicado,
                    _totalOutrasDespesas,
                    _nomeUsuario,
                    _modalidadeFrete,
                    _totalSeguro,
                    _observacao,
                    _dataHoraPrevisao,
                    _formaPagamento,
                    _vendedor,
                    _tabelaPreco,
                    _origemMobile,
                    _origemPedirMenu,
                    _autorizacoes,
                    _observacaoDocumentoImportado,
                    _indicadorPresencaComprador,
                    _movimentacoesReferenciadas,
                    Ativo,
                    Versao,
                    Id);
            }

                #endregion

                #region RegistroVenda

            else if (_tipo == TipoMovimentacao.RegistroVenda)
            {
                // RegistroVenda passes _modalidadeFrete.Valor instead of the object. The
                // modalidade is therefore read during this call, while the other branches hand it
                // on unread.
                movimentacaoGerada = new RegistroVenda(
                    _numero,
                    _dataHoraEmissao,
                    _pessoa,
                    _empresa,
                    _itens.OfType<IItemDocumentoFiscal>(),
                    _totalDescontoAplicado,
                    _totalOutrasDespesas,
                    _nomeUsuario,
                    _itensPagamentos,
                    _pagamentoRecebimento,
                    _movimentacoesReferenciadas,
                    _convenio,
                    _observacao,
                    _troco,
                    _modalidadeFrete.Valor,
                    _utilizouCashback,
                    _valorCashbackUtilizado,
                    _idPedido,
                    _numeroPdvScanntech,
                    _comissaoSubsidiada,
                    _autorizacoes,
                    _tickets,
                    Ativo,
                    Versao,
                    Id);
            }

                #endregion

            else
            {
                // Any _tipo not matched above ends here. This includes a _tipo left at its default
                // by never calling SetarTipo, unless that default equals one of the tested values.
                throw new NotImplementedException();
            }

            #endregion


            #region Eventos

            // Runs after construction, on the built object. If SetarSituacao was never called, it
            // receives the constructor's default of 1.
            if (_conversao)
                movimentacaoGerada.ProcessarConversao(_situacao);

            // Runs after the conversion step, so it applies to the movimentação as
            // ProcessarConversao left it. This is the only place where
            // _adicionarTotaisPisCofinsObservacaoNFe reaches a movimentação.
            if (movimentacaoGerada.Is<DocumentoFiscalEletronico>())
                movimentacaoGerada.To<DocumentoFiscalEletronico>().SetarAdicionarTotaisPisCofinsObservacaoNfe(_adicionarTotaisPisCofinsObservacaoNFe);

            #endregion

            // Criar does not reset any field. Calling it again builds another movimentação from
            // the same values, sharing the same collection references.
            return movimentacaoGerada;
        }

        #endregion
    }
}
