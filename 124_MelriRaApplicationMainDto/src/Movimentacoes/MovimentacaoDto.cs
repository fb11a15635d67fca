/*
 * Holds the whole state of one movement record as a data-transfer object built on
 * MovimentacaoBaseDto: its type, items, payments, stored totals, and fiscal, delivery and
 * government-sale data. It also reads Tipo, Numero, Dav, Pessoa, Id, Historicos, Situacao,
 * DataInclusao and a few more members from that base. Almost every reference-typed property has a
 * private backing field that starts as an empty string, an empty collection or an instance of a
 * matching ...Null type. Its setter throws ArgumentNullException on null, so the getter hands back
 * a usable reference. A handful of read-only properties derive answers on every read: Saida,
 * SaidaConsumidorFinal and IsDocumentoAuxiliar classify Tipo, the item sums walk Itens, and
 * Interestadual compares two UF codes. The Limpar... and PreencherDataPrevisao methods reset or
 * copy base-class state in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes;
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesEntrega;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// Mostly plain storage: the Total... decimals, flags and enum values are kept exactly as
    /// callers write them, and only the item counts, sums, weights, type classifications,
    /// Interestadual and the text properties are derived here. Every derived property is computed
    /// again on each read rather than cached.
    /// </summary>
    public class MovimentacaoDto : MovimentacaoBaseDto
    {
        /// <summary>
        /// Starts as an empty list so Itens, and every count or sum built on it further down, can
        /// be read before any item is assigned. With no items, those counts and sums return 0.
        /// </summary>
        private IEnumerable<ItemDto> itens = new List<ItemDto>();

        /// <summary>
        /// The field is typed as IEnumerable&lt;ModeloDocumentoFiscalDto&gt; but starts as an empty
        /// List&lt;ModeloDocumentoFiscalDtoNull&gt;. IEnumerable&lt;T&gt; covariance allows the
        /// assignment, and because the list is empty the default yields no elements at all.
        /// </summary>
        private IEnumerable<ModeloDocumentoFiscalDto> opcoesModelo = new List<ModeloDocumentoFiscalDtoNull>();

        /// <summary>
        /// This and the other CodigoDescricaoDto fields start as a fresh CodigoDescricaoDto rather
        /// than a ...Null subtype. Whatever code and description that constructor leaves is what
        /// readers see until a caller assigns a value.
        /// </summary>
        private CodigoDescricaoDto orientacaoDanfe = new CodigoDescricaoDto();

        private string ieSubstitutoTributario = string.Empty;

        /// <summary>
        /// Empty by default. The setter keeps the caller's sequence as it is, so the order and any
        /// duplicate entries are preserved and nothing is validated here.
        /// </summary>
        private IEnumerable<string> listaCpfCnpjAutorizacaoObterXmlNfe = new List<string>();

        private string observacao = string.Empty;

        private string dadosAdicionais = string.Empty;

        /// <summary>
        /// Each PessoaDto field in this class (seller, carrier, technician, agreement, company,
        /// deliverer) starts as its own new PessoaDtoNull instance. The property therefore holds an
        /// object even before a person is chosen.
        /// </summary>
        private PessoaDto vendedorResponsavel = new PessoaDtoNull();

        private TabelaPrecoDto tabelaPreco = new TabelaPrecoDtoNull();

        private CodigoDescricaoDto prioridade = new CodigoDescricaoDto();

        private PessoaDto transportadora = new PessoaDtoNull();

        private VeiculoDto veiculo = new VeiculoDtoNull();

        /// <summary>
        /// Like opcoesModelo, this field relies on IEnumerable covariance to hold an empty
        /// List&lt;VolumeDtoNull&gt; under the IEnumerable&lt;VolumeDto&gt; type.
        /// </summary>
        private IEnumerable<VolumeDto> volumes = new List<VolumeDtoNull>();

        private CodigoDescricaoDto modalidadeFrete = new CodigoDescricaoDto();

        private IEnumerable<DocumentoFiscalReferenciadoDto> documentosFiscaisReferenciados = new List<DocumentoFiscalReferenciadoDto>();

        private IEnumerable<MovimentacaoReferenciadaDto> movimentacoesReferenciadas = new List<MovimentacaoReferenciadaDto>();

        private IEnumerable<NaturezaOperacaoDto> opcoesNaturezaOperacao = new List<NaturezaOperacaoDto>();

        private IEnumerable<TipoStatusDocumentoAuxiliarOrdemServicoDto> opcoesStatusDavOs = new List<TipoStatusDocumentoAuxiliarOrdemServicoDto>();

        /// <summary>
        /// Enumerable.Empty returns a shared cached empty sequence. Callers change the accounts by
        /// assigning a new sequence through Contas, never by adding to this one.
        /// </summary>
        private IEnumerable<ContaDto> contas = Enumerable.Empty<ContaDtoNull>();

        private ConfiguracaoDto configuracao = new ConfiguracaoDto();

        private CodigoDescricaoDto indicadorPresencaComprador = new CodigoDescricaoDto();

        private CodigoDescricaoDto atendimento = new CodigoDescricaoDto();

        /// <summary>
        /// Captured once, in local time, when the object is constructed. PreencherDataPrevisao
        /// later overwrites it with DataInclusao. Unlike most dates here, it does not start at
        /// DateTime.MinValue.
        /// </summary>
        public virtual DateTime DataHoraPrevisao { get; set; } = DateTime.Now;

        /// <summary>
        /// DateTime.MinValue marks this and the similar dates below as not filled in.
        /// default(DateTime) equals MinValue, so either comparison detects an unset date.
        /// </summary>
        public virtual DateTime DataPrevisaoEntrega { get; set; } = DateTime.MinValue;

        public virtual DateTime DataHoraRecebimento { get; set; } = DateTime.MinValue;

        public virtual DateTime DataHoraTermino { get; set; } = DateTime.MinValue;

        public virtual DateTime DataHoraEntrega { get; set; } = DateTime.MinValue;

        private PessoaDto tecnicoResponsavel = new PessoaDtoNull();

        private FormaPagamentoDto formaPagamento = new FormaPagamentoDtoNull();

        /// <summary>
        /// Starts as a plain new SituacaoEntregaDto, not a ...Null subtype, so its initial contents
        /// come from that type's own constructor.
        /// </summary>
        private SituacaoEntregaDto situacaoEntrega = new SituacaoEntregaDto();

        private IEnumerable<MovimentacaoObjetoDto> objetos = new List<MovimentacaoObjetoDtoNull>();

        private IEnumerable<MovimentacaoAnimalDto> animais = new List<MovimentacaoAnimalDtoNull>();

        private UFDto ufSaidaPais = new UFDtoNull();

        private string localEmbarque = string.Empty;

        private string localDespacho = string.Empty;

        /// <summary>
        /// Defaults to MinValue like the other optional dates. The class never sets it on its own.
        /// </summary>
        public virtual DateTime DataHoraExecucao { get; set; } = DateTime.MinValue;

        private CodigoDescricaoDto indicadorOperacao = new CodigoDescricaoDto();

        private string observacaoInteresseFisco = string.Empty;

        private string observacaoCalculo = string.Empty;

        private PessoaDto convenio = new PessoaDtoNull();

        /// <summary>
        /// The chosen sequence and the list of choices in opcoesSequenciaMovimentacao are
        /// independent fields. Assigning one does not check that it appears in the other.
        /// </summary>
        private SequenciaMovimentacaoDto sequenciaMovimentacao = new SequenciaMovimentacaoDtoNull();

        private IEnumerable<SequenciaMovimentacaoDto> opcoesSequenciaMovimentacao = new List<SequenciaMovimentacaoDtoNull>();

        private string telefoneConsumidor = string.Empty;

        private PessoaDto empresa = new PessoaDtoNull();

        private string subSerie = string.Empty;

        private PlanoContaDto planoContaPadrao = new PlanoContaDtoNull();

        private CentroCustoDto centroCustoPadrao = new CentroCustoDtoNull();

        private PessoaDto entregador = new PessoaDtoNull();

        /// <summary>
        /// Opening and closing times both start at MinValue and are only ever assigned by callers.
        /// Nothing in this class relates one to the other.
        /// </summary>
        public virtual DateTime DataHoraAbertura { get; set; } = DateTime.MinValue;

        public virtual DateTime DataHoraFechamento { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Another shared Enumerable.Empty default, of the FormaPagamentoDtoNull element type,
        /// exposed as IEnumerable&lt;FormaPagamentoDto&gt; through covariance.
        /// </summary>
        private IEnumerable<FormaPagamentoDto> formasPagamento = Enumerable.Empty<FormaPagamentoDtoNull>();

        private IEnumerable<ItemPagamentoDto> itensPagamentos = new List<ItemPagamentoDto>();

        private string numeroFabricacaoSat = string.Empty;

        private string xmlTextoAutorizadoSat = string.Empty;

        private string xmlTextoCanceladoSat = string.Empty;

        /// <summary>
        /// Kept as a string like the other XML text fields. This class neither compresses nor
        /// expands its content; it only stores and returns it.
        /// </summary>
        private string xmlTextoAutorizadoNfceCompactadoGZip = string.Empty;

        /// <summary>
        /// Overrides the base property with its own auto-property defaulting to MinValue. Because
        /// the accessor is overridden, reads and writes made through a MovimentacaoBaseDto
        /// reference also reach this storage.
        /// </summary>
        public override DateTime DataImpressoEcf { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Like DataHoraPrevisao, this is set to the construction-time DateTime.Now instead of
        /// MinValue, so it is never in the unset state on a new object.
        /// </summary>
        public virtual DateTime DataHoraPerdaSngpc { get; set; } = DateTime.Now;

        /// <summary>
        /// Not virtual, unlike most properties here. It defaults to the Normal member.
        /// </summary>
        public TipoPrecoTransferencia TipoPreco { get; set; } = TipoPrecoTransferencia.Normal;

        private IEnumerable<UnidadeMedidaDto> unidadesMedida = Enumerable.Empty<UnidadeMedidaDtoNull>();

        private string texto = string.Empty;

        private string devolucaoId = string.Empty;

        private DadosEntregaDto dadosEntrega = new DadosEntregaDtoNull();

        private DadosObraDto dadosObra = new DadosObraDtoNull();

        private DadosImovelDto dadosImovel = new DadosImovelDtoNull();

        private DadosEventoDto dadosEvento = new DadosEventoDtoNull();

        /// <summary>
        /// Defaults to EntradaProdutos whatever Tipo is. Saida reads only Tipo, so the two can
        /// disagree unless callers set this explicitly.
        /// </summary>
        public virtual TiposOperacao TipoOperacao { get; set; } = TiposOperacao.EntradaProdutos;

        public virtual DateTime PeriodoApuracaoSpedFiscalNotaFiscalExtemporanea { get; set; } = DateTime.MinValue;

        private string descricaoTipoPagamentoDelivery = string.Empty;

        private string numeroPedidoEcommerce = string.Empty;

        private DadosRetiradaDto dadosRetirada = new DadosRetiradaDtoNull();

        private DadosAgropecuariosDto dadosAgropecuarios = new DadosAgropecuariosDtoNull();

        private string gestaoContratoReferencia = string.Empty;

        private DadosVeiculoMaquinaEquipamentoDto dadosVeiculoMaquinaEquipamento = new DadosVeiculoMaquinaEquipamentoDtoNull();

        private IntermediadorTransacaoDto intermediadorTransacao = new IntermediadorTransacaoDtoNull();

        private IndicadorLocalOperacaoDto indicadorLocalOperacao = new IndicadorLocalOperacaoDtoNull();

        /// <summary>
        /// Starts at the Nenhum member. The VendaGovernamental and VendaOrgaoGovernamental flags
        /// further down are stored separately, and nothing here keeps them in step with this value.
        /// </summary>
        public virtual MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos.OrgaoGovernamental OrgaoGovernamental { get; set; } = MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos.OrgaoGovernamental.Nenhum;

        private string chaveAcessoDocumentoAnteriorGovernamental = string.Empty;

        public virtual MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos.TipoOperacaoEnteGovernamental TipoOperacaoEnteGovernamental { get; set; } = MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos.TipoOperacaoEnteGovernamental.Venda;

        private OperacaoComEntregaDomicilioDto operacaoComEntregaDomicilio = new OperacaoComEntregaDomicilioDtoNull();

        /// <summary>
        /// Defaults to the Zenrizo member of PadraoNfse until a caller assigns another standard.
        /// </summary>
        public virtual MelriRa.Infrastructure.Crosscutting.Enum.PadraoNfse PadraoNfse { get; set; } = MelriRa.Infrastructure.Crosscutting.Enum.PadraoNfse.Zenrizo;

        /// <summary>
        /// Unlike the other Empty defaults here, this one already has the declared element type, so
        /// no covariance is involved.
        /// </summary>
        private IEnumerable<OperacaoFiscalDto> operacoesFiscais = Enumerable.Empty<OperacaoFiscalDto>();

        private string controleContingencia = string.Empty;

        private IEnumerable<string> pagamentosMescladosReferencia = Enumerable.Empty<string>();

        private IEnumerable<string> tickets = Enumerable.Empty<string>();

        /// <summary>
        /// Defaults to the Domicilio member. The other prestação-related enum properties near the
        /// end of the class have no initialiser and so start at their enum's zero value.
        /// </summary>
        public virtual MelriRa.Infrastructure.Crosscutting.Enum.TiposModoPrestacao TipoModoPrestacao { get; set; } = MelriRa.Infrastructure.Crosscutting.Enum.TiposModoPrestacao.Domicilio;
        /// <summary>
        /// Leaves Tipo at whatever the base gives it. All field and property initialisers above
        /// still run before this body.
        /// </summary>
        public MovimentacaoDto()
        {}

        /// <summary>
        /// Field initialisers run first and Tipo is set afterwards. Saida, SaidaConsumidorFinal,
        /// IsDocumentoAuxiliar and ToText therefore reflect this type from the very first read.
        /// </summary>
        public MovimentacaoDto(TipoMovimentacao tipo)
        {
            Tipo = tipo;
        }

        /// <summary>
        /// Stores the sequence by reference without copying or materialising it. If a deferred LINQ
        /// query is assigned, every derived count and sum below re-runs that query on each read.
        /// </summary>
        public virtual IEnumerable<ItemDto> Itens
        {
            get
            {
                return itens;
            }
            set
            {
                // Null is refused here rather than stored. This is what lets the getter, and the
                // item sums that enumerate Itens, run without null checks.
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'IEnumerable<ItemDto> MovimentacaoDto.Itens()' to null.");
                }
                itens = value;
            }
        }

        /// <summary>
        /// This and the following Total... decimals are plain stored values that start at 0. The
        /// class never recomputes them from Itens, so they hold whatever the last writer put there.
        /// </summary>
        public virtual decimal TotalLiquidoServicos { get; set; }

        public virtual decimal TotalLiquidoProdutos { get; set; }

        public virtual decimal TotalProdutos { get; set; }

        public virtual decimal TotalServicos { get; set; }

        public virtual decimal TotalDescontoAplicado { get; set; }

        public virtual decimal TotalDescontoAplicadoProporcionalDigitado { get; set; }

        public virtual decimal TotalDescontoServicos { get; set; }

        public virtual decimal TotalDescontoProdutos { get; set; }

        public virtual decimal TotalOutrasDespesas { get; set; }

        public virtual decimal TotalFrete { get; set; }

        public virtual decimal TotalSeguro { get; set; }

        public virtual decimal TotalFinanceiro { get; set; }

        public virtual decimal TotalImpostoImportacao { get; set; }

        public virtual decimal TotalAproximadoDosImpostos { get; set; }

        public virtual decimal TotalPisProdutos { get; set; }

        public virtual decimal TotalPisServicos { get; set; }

        public virtual decimal TotalCofinsProdutos { get; set; }

        public virtual decimal TotalCofinsServicos { get; set; }

        public virtual decimal TotalIss { get; set; }

        public virtual decimal TotalBaseCalculoIss { get; set; }

        public virtual decimal TotalIcms { get; set; }

        public virtual decimal TotalFundoCombatePobreza { get; set; }

        public virtual decimal TotalIbs { get; set; }

        public virtual decimal TotalIbsMunicipio { get; set; }

        public virtual decimal TotalCbs { get; set; }

        public virtual decimal TotalBaseCalculoIcms { get; set; }

        public virtual decimal TotalBaseCalculoIbsCbs { get; set; }

        public virtual decimal TotalIpi { get; set; }

        public virtual decimal TotalSubstituicaoTributaria { get; set; }

        public virtual decimal TotalFundoCombatePobrezaSt { get; set; }

        public virtual decimal TotalBaseCalculoSubstituicaoTributaria { get; set; }

        public virtual decimal TotalReducaoBaseCalculoIss { get; set; }

        public virtual decimal TotalIrrf { get; set; }

        /// <summary>
        /// Not virtual, so a subclass cannot replace this getter or its null guard. The same is
        /// true of OpcoesNaturezaOperacao, OpcoesStatusDavOs and OpcoesSequenciaMovimentacao.
        /// </summary>
        public IEnumerable<ModeloDocumentoFiscalDto> OpcoesModelo
        {
            get
            {
                return opcoesModelo;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'IEnumerable<ModeloDocumentoFiscalDto> MovimentacaoDto.OpcoesModelo()' to null.");
                }
                opcoesModelo = value;
            }
        }

        public virtual CodigoDescricaoDto OrientacaoDanfe
        {
            get
            {
                return orientacaoDanfe;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'CodigoDescricaoDto MovimentacaoDto.OrientacaoDanfe()' to null.");
                }
                orientacaoDanfe = value;
            }
        }

        /// <summary>
        /// Defaults to an empty string. The setter accepts empty but refuses null, so code testing
        /// for "no value" must check for empty, not null.
        /// </summary>
        public virtual string IeSubstitutoTributario
        {
            get
            {
                return ieSubstitutoTributario;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'string MovimentacaoDto.IeSubstitutoTributario()' to null.");
                }
                ieSubstitutoTributario = value;
            }
        }

        /// <summary>
        /// The getter returns the same sequence object that was assigned. If the caller later
        /// modifies that collection, the changes show through this property.
        /// </summary>
        public virtual IEnumerable<string> ListaCpfCnpjAutorizacaoObterXmlNfe
        {
            get
            {
                return listaCpfCnpjAutorizacaoObterXmlNfe;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'IEnumerable<string> MovimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe()' to null.");
                }
                listaCpfCnpjAutorizacaoObterXmlNfe = value;
            }
        }

        /// <summary>
        /// This is the movement's own note. LimparObservacaoDavOs further down clears a different
        /// Observacao, the one on StatusDocumentoAuxiliarOrdemServico, and leaves this one alone.
        /// </summary>
        public virtual string Observacao
        {
            get
            {
                return observacao;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'string MovimentacaoDto.Observacao()' to null.");
                }
                observacao = value;
            }
        }

        /// <summary>
        /// Plain flag, false by default, with no guard because bool cannot be null.
        /// </summary>
        public virtual bool GerarRegistroAjusteEInformacaoValores { get; set; }

        public virtual string DadosAdicionais
        {
            get
            {
                return dadosAdicionais;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'string MovimentacaoDto.DadosAdicionais()' to null.");
                }
                dadosAdicionais = value;
            }
        }

        /// <summary>
        /// Assigning a seller keeps the caller's PessoaDto instance rather than copying it. Edits
        /// made later to that object are visible here.
        /// </summary>
        public virtual PessoaDto VendedorResponsavel
        {
            get
            {
                return vendedorResponsavel;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'PessoaDto MovimentacaoDto.VendedorResponsavel()' to null.");
                }
                vendedorResponsavel = value;
            }
        }

        public virtual TabelaPrecoDto TabelaPreco
        {
            get
            {
                return tabelaPreco;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'TabelaPrecoDto MovimentacaoDto.TabelaPreco()' to null.");
                }
                tabelaPreco = value;
            }
        }

        public virtual CodigoDescricaoDto Prioridade
        {
            get
            {
                return prioridade;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'CodigoDescricaoDto MovimentacaoDto.Prioridade()' to null.");
                }
                prioridade = value;
            }
        }

        public virtual PessoaDto Transportadora
        {
            get
            {
                return transportadora;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'PessoaDto MovimentacaoDto.Transportadora()' to null.");
                }
                transportadora = value;
            }
        }

        public virtual VeiculoDto Veiculo
        {
            get
            {
                return veiculo;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'VeiculoDto MovimentacaoDto.Veiculo()' to null.");
                }
                veiculo = value;
            }
        }

        /// <summary>
        /// Empty by default. As with Itens, a lazily evaluated sequence assigned here is evaluated
        /// again by every consumer that enumerates it.
        /// </summary>
        public virtual IEnumerable<VolumeDto> Volumes
        {
            get
            {
                return volumes;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'IEnumerable<VolumeDto> MovimentacaoDto.Volumes()' to null.");
                }
                volumes = value;
            }
        }

        public virtual CodigoDescricaoDto ModalidadeFrete
        {
            get
            {
                return modalidadeFrete;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'CodigoDescricaoDto MovimentacaoDto.ModalidadeFrete()' to null.");
                }
                modalidadeFrete = value;
            }
        }

        /// <summary>
        /// Empty by default. The getter hands back whichever sequence was last assigned, with no
        /// sorting or removal of duplicates.
        /// </summary>
        public virtual IEnumerable<DocumentoFiscalReferenciadoDto> DocumentosFiscaisReferenciados
        {
            get
            {
                return documentosFiscaisReferenciados;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'IEnumerable<DocumentoFiscalReferenciadoDto> MovimentacaoDto.DocumentosFiscaisReferenciados()' to null.");
                }
                documentosFiscaisReferenciados = value;
            }
        }

        public virtual IEnumerable<MovimentacaoReferenciadaDto> MovimentacoesReferenciadas
        {
            get
            {
                return movimentacoesReferenciadas;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'IEnumerable<MovimentacaoReferenciadaDto> MovimentacaoDto.MovimentacoesReferenciadas()' to null.");
                }
                movimentacoesReferenciadas = value;
            }
        }

        public IEnumerable<NaturezaOperacaoDto> OpcoesNaturezaOperacao
        {
            get
            {
                return opcoesNaturezaOperacao;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'IEnumerable<NaturezaOperacaoDto> MovimentacaoDto.OpcoesNaturezaOperacao()' to null.");
                }
                opcoesNaturezaOperacao = value;
            }
        }

        public IEnumerable<TipoStatusDocumentoAuxiliarOrdemServicoDto> OpcoesStatusDavOs
        {
            get
            {
                return opcoesStatusDavOs;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'IEnumerable<TipoStatusDocumentoAuxiliarOrdemServicoDto> MovimentacaoDto.OpcoesStatusDavOs()' to null.");
                }
                opcoesStatusDavOs = value;
            }
        }

        /// <summary>
        /// Replaces the shared empty default once assigned. Because IEnumerable has no Add, the
        /// only way to change the accounts is to assign a new sequence here.
        /// </summary>
        public virtual IEnumerable<ContaDto> Contas
        {
            get
            {
                return contas;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'IEnumerable<ContaDto> MovimentacaoDto.Contas()' to null.");
                }
                contas = value;
            }
        }

        /// <summary>
        /// Stored, not computed, despite its name. Nothing in this class derives it from the items
        /// or the service totals.
        /// </summary>
        public virtual decimal TotalDeducoesServicosCalculado { get; set; }

        public virtual bool ImportouXml { get; set; }

        /// <summary>
        /// True for eleven Tipo values and false for every other, including PreVenda. It is
        /// evaluated on each read, so it follows later changes to Tipo. Example: Tipo = Nfe gives
        /// true, Tipo = PreVenda gives false.
        /// </summary>
        public virtual bool Saida
        {
            get
            {
                return
                    Tipo == TipoMovimentacao.NfceEntregaFutura ||
                    Tipo == TipoMovimentacao.Nfe ||
                    Tipo == TipoMovimentacao.DavOs ||
                    Tipo == TipoMovimentacao.BilheteMultiplasPassagens ||
                    Tipo == TipoMovimentacao.DavConsumidor ||
                    Tipo == TipoMovimentacao.NfceEntradaCesta ||
                    Tipo == TipoMovimentacao.NfceMesa ||
                    Tipo == TipoMovimentacao.Nfce ||
                    Tipo == TipoMovimentacao.NfeEntregaFutura ||
                    Tipo == TipoMovimentacao.NfceBrinde || 
                    Tipo == TipoMovimentacao.CFe;
            }
        }

        /// <summary>
        /// As written here, each of these four Tipo values is also in Saida, so a true result
        /// implies Saida is true. NfceMesa, Nfe and CFe count as Saida but not here. Keep the two
        /// lists aligned if a type is added to one.
        /// </summary>
        public virtual bool SaidaConsumidorFinal
        {
            get
            {
                return Tipo == TipoMovimentacao.DavConsumidor ||
                       Tipo == TipoMovimentacao.NfceEntradaCesta ||
                       Tipo == TipoMovimentacao.Nfce ||
                       Tipo == TipoMovimentacao.NfceBrinde;
            }
        }

        /// <summary>
        /// Combines two Tipo checks with the base's Dav flag. DavConsumidor counts both here and in
        /// Saida, while PreVenda counts only here. Not virtual.
        /// </summary>
        public bool IsDocumentoAuxiliar
        {
            get
            {
                return Tipo == TipoMovimentacao.DavConsumidor ||
                       Tipo == TipoMovimentacao.PreVenda ||
                       Dav;
            }
        }

        /// <summary>
        /// Starts as a plain new ConfiguracaoDto rather than a ...Null subtype. Replacing it swaps
        /// the whole configuration object at once.
        /// </summary>
        public virtual ConfiguracaoDto Configuracao
        {
            get
            {
                return configuracao;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'ConfiguracaoDto MovimentacaoDto.Configuracao()' to null.");
                }
                configuracao = value;
            }
        }

        public virtual CodigoDescricaoDto IndicadorPresencaComprador
        {
            get
            {
                return indicadorPresencaComprador;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'CodigoDescricaoDto MovimentacaoDto.IndicadorPresencaComprador()' to null.");
                }
                indicadorPresencaComprador = value;
            }
        }

        public virtual CodigoDescricaoDto Atendimento
        {
            get
            {
                return atendimento;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'CodigoDescricaoDto MovimentacaoDto.Atendimento()' to null.");
                }
                atendimento = value;
            }
        }

        public virtual PessoaDto TecnicoResponsavel
        {
            get
            {
                return tecnicoResponsavel;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'PessoaDto MovimentacaoDto.TecnicoResponsavel()' to null.");
                }
                tecnicoResponsavel = value;
            }
        }

        /// <summary>
        /// Read by ResumoFormaPagamentoEEspeciePagamentoToText below. It is independent of the
        /// FormasPagamento sequence further down.
        /// </summary>
        public virtual FormaPagamentoDto FormaPagamento
        {
            get
            {
                return formaPagamento;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'FormaPagamentoDto MovimentacaoDto.FormaPagamento()' to null.");
                }
                formaPagamento = value;
            }
        }

        /// <summary>
        /// Joins FormaPagamento.Descricao, a hyphen and the base's ResumoEspeciePagamentoToText,
        /// rebuilt on every read. Example: Descricao "Dinheiro" and resumo "Especie" give "Dinheiro
        /// - Especie". With the default FormaPagamentoDtoNull, the left part is whatever that
        /// type's Descricao returns.
        /// </summary>
        public virtual string ResumoFormaPagamentoEEspeciePagamentoToText => $"{FormaPagamento.Descricao} - {ResumoEspeciePagamentoToText}";

        public virtual SituacaoEntregaDto SituacaoEntrega
        {
            get
            {
                return situacaoEntrega;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'SituacaoEntregaDto MovimentacaoDto.SituacaoEntrega()' to null.");
                }
                situacaoEntrega = value;
            }
        }

        /// <summary>
        /// Empty by default through covariance over a List&lt;MovimentacaoObjetoDtoNull&gt;. The
        /// same pattern is used for Animais just below.
        /// </summary>
        public virtual IEnumerable<MovimentacaoObjetoDto> Objetos
        {
            get
            {
                return objetos;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'IEnumerable<MovimentacaoObjetoDto> MovimentacaoDto.Objetos()' to null.");
                }
                objetos = value;
            }
        }

        public virtual IEnumerable<MovimentacaoAnimalDto> Animais
        {
            get
            {
                return animais;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'IEnumerable<MovimentacaoAnimalDto> MovimentacaoDto.Animais()' to null.");
                }
                animais = value;
            }
        }

        /// <summary>
        /// Starts as a UFDtoNull instance. The class stores it and nothing here reads it to derive
        /// other values.
        /// </summary>
        public virtual UFDto UfSaidaPais
        {
            get
            {
                return ufSaidaPais;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'UFDto MovimentacaoDto.UfSaidaPais()' to null.");
                }
                ufSaidaPais = value;
            }
        }

        public virtual string LocalEmbarque
        {
            get
            {
                return localEmbarque;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'string MovimentacaoDto.LocalEmbarque()' to null.");
                }
                localEmbarque = value;
            }
        }

        public virtual string LocalDespacho
        {
            get
            {
                return localDespacho;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'string MovimentacaoDto.LocalDespacho()' to null.");
                }
                localDespacho = value;
            }
        }

        public virtual CodigoDescricaoDto IndicadorOperacao
        {
            get
            {
                return indicadorOperacao;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'CodigoDescricaoDto MovimentacaoDto.IndicadorOperacao()' to null.");
                }
                indicadorOperacao = value;
            }
        }

        public virtual string ObservacaoInteresseFisco
        {
            get
            {
                return observacaoInteresseFisco;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'string MovimentacaoDto.ObservacaoInteresseFisco()' to null.");
                }
                observacaoInteresseFisco = value;
            }
        }

        public virtual string ObservacaoCalculo
        {
            get
            {
                return observacaoCalculo;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'string MovimentacaoDto.ObservacaoCalculo()' to null.");
                }
                observacaoCalculo = value;
            }
        }

        public virtual PessoaDto Convenio
        {
            get
            {
                return convenio;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'PessoaDto MovimentacaoDto.Convenio()' to null.");
                }
                convenio = value;
            }
        }

        /// <summary>
        /// Starts as a SequenciaMovimentacaoDtoNull instance, so the getter returns an object even
        /// before a sequence is chosen.
        /// </summary>
        public virtual SequenciaMovimentacaoDto SequenciaMovimentacao
        {
            get
            {
                return sequenciaMovimentacao;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'SequenciaMovimentacaoDto MovimentacaoDto.SequenciaMovimentacao()' to null.");
                }
                sequenciaMovimentacao = value;
            }
        }

        public IEnumerable<SequenciaMovimentacaoDto> OpcoesSequenciaMovimentacao
        {
            get
            {
                return opcoesSequenciaMovimentacao;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'IEnumerable<SequenciaMovimentacaoDto> MovimentacaoDto.OpcoesSequenciaMovimentacao()' to null.");
                }
                opcoesSequenciaMovimentacao = value;
            }
        }

        public virtual string TelefoneConsumidor
        {
            get
            {
                return telefoneConsumidor;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'string MovimentacaoDto.TelefoneConsumidor()' to null.");
                }
                telefoneConsumidor = value;
            }
        }

        /// <summary>
        /// Interestadual reads this company's principal address. With the default PessoaDtoNull,
        /// the result depends on what that type returns for EnderecoPrincipal.
        /// </summary>
        public virtual PessoaDto Empresa
        {
            get
            {
                return empresa;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'PessoaDto MovimentacaoDto.Empresa()' to null.");
                }
                empresa = value;
            }
        }

        public virtual string SubSerie
        {
            get
            {
                return subSerie;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'string MovimentacaoDto.SubSerie()' to null.");
                }
                subSerie = value;
            }
        }

        public virtual PlanoContaDto PlanoContaPadrao
        {
            get
            {
                return planoContaPadrao;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'PlanoContaDto MovimentacaoDto.PlanoContaPadrao()' to null.");
                }
                planoContaPadrao = value;
            }
        }

        public virtual CentroCustoDto CentroCustoPadrao
        {
            get
            {
                return centroCustoPadrao;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'CentroCustoDto MovimentacaoDto.CentroCustoPadrao()' to null.");
                }
                centroCustoPadrao = value;
            }
        }

        /// <summary>
        /// A plain long that starts at 0 until a caller assigns it.
        /// </summary>
        public virtual long MesaContaReferencia { get; set; }

        public virtual PessoaDto Entregador
        {
            get
            {
                return entregador;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'PessoaDto MovimentacaoDto.Entregador()' to null.");
                }
                entregador = value;
            }
        }

        /// <summary>
        /// Separate from the single FormaPagamento above. Setting either one does not touch the
        /// other.
        /// </summary>
        public virtual IEnumerable<FormaPagamentoDto> FormasPagamento
        {
            get
            {
                return formasPagamento;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'IEnumerable<FormaPagamentoDto> MovimentacaoDto.FormasPagamento()' to null.");
                }
                formasPagamento = value;
            }
        }

        /// <summary>
        /// Empty list by default. Troco and ValorParaCalculoTroco are stored values and are not
        /// computed from these payment items.
        /// </summary>
        public virtual IEnumerable<ItemPagamentoDto> ItensPagamentos
        {
            get
            {
                return itensPagamentos;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'IEnumerable<ItemPagamentoDto> MovimentacaoDto.ItensPagamentos()' to null.");
                }
                itensPagamentos = value;
            }
        }

        /// <summary>
        /// Stored as given and never derived here from ValorParaCalculoTroco or from
        /// ItensPagamentos.
        /// </summary>
        public virtual decimal Troco { get; set; }

        public virtual string NumeroFabricacaoSat
        {
            get
            {
                return numeroFabricacaoSat;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'string MovimentacaoDto.NumeroFabricacaoSat()' to null.");
                }
                numeroFabricacaoSat = value;
            }
        }

        /// <summary>
        /// The authorised and cancelled XML texts are kept in separate fields, so storing one does
        /// not clear the other.
        /// </summary>
        public virtual string XmlTextoAutorizadoSat
        {
            get
            {
                return xmlTextoAutorizadoSat;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'string MovimentacaoDto.XmlTextoAutorizadoSat()' to null.");
                }
                xmlTextoAutorizadoSat = value;
            }
        }

        public virtual string XmlTextoCanceladoSat
        {
            get
            {
                return xmlTextoCanceladoSat;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'string MovimentacaoDto.XmlTextoCanceladoSat()' to null.");
                }
                xmlTextoCanceladoSat = value;
            }
        }

        public virtual string XmlTextoAutorizadoNfceCompactadoGZip
        {
            get
            {
                return xmlTextoAutorizadoNfceCompactadoGZip;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'string MovimentacaoDto.XmlTextoAutorizadoNfceCompactadoGZip()' to null.");
                }
                xmlTextoAutorizadoNfceCompactadoGZip = value;
            }
        }

        /// <summary>
        /// Overrides the base text with HelperEnum's description of Tipo plus Numero. Example: a
        /// description "NF-e" with Numero 15 gives "NF-e nº: 15".
        /// </summary>
        public override string ToText => $"{HelperEnum.RetornarDescricao(Tipo)} nº: {Numero}";

        /// <summary>
        /// Same layout as ToText but uses HelperEnum's short description of Tipo. It is not an
        /// override, so base-typed callers do not see it.
        /// </summary>
        public string ToTextCurta => $"{HelperEnum.RetornarDescricaoCurta(Tipo)} nº: {Numero}";

        /// <summary>
        /// Overrides the base auto-property, so this storage serves the flag for base-typed callers
        /// as well.
        /// </summary>
        public override bool ImpressoEcf { get; set; }

        /// <summary>
        /// Counts items that are not cancelled and whose Iss passes
        /// HelperObject.Is&lt;ISSDtoNull&gt;. The int count is widened to decimal. Example: three
        /// items, one cancelled and one whose Iss is not an ISSDtoNull, give 1. An empty Itens
        /// gives 0.
        /// </summary>
        public virtual decimal QuantidadeDeItensNaoCancelados
        {
            get
            {
                return Itens.Count(a => HelperObject.Is<ISSDtoNull>(a.Iss) && !a.Cancelado);
            }
        }

        /// <summary>
        /// Uses the same filter as the count above, then adds Quantidade in decimal. Example:
        /// qualifying quantities 2.5 and 1 give 3.5, and a cancelled item with quantity 4 adds
        /// nothing. With no qualifying items the sum is 0.
        /// </summary>
        public virtual decimal SomaDasQuantidadesDosItensNaoCancelados
        {
            get
            {
                return (
                        from a in Itens
                        where HelperObject.Is<ISSDtoNull>(a.Iss) && !a.Cancelado
                        select a
                        ).Sum(a => a.Quantidade);
            }
        }

        /// <summary>
        /// Only the Cancelado flag filters here, so items with any Iss value count, unlike the two
        /// properties above. Example: item weights 10 and 5.5 plus a cancelled 3 give 15.5.
        /// </summary>
        public virtual decimal TotalPesoBruto
        {
            get
            {
                return (
                        from a in Itens
                        where !a.Cancelado
                        select a
                        ).Sum(a => a.TotalPesoBruto);
            }
        }

        /// <summary>
        /// Same rule as TotalPesoBruto, applied to each item's TotalPesoLiquido. It returns 0 when
        /// every item is cancelled or Itens is empty.
        /// </summary>
        public virtual decimal TotalPesoLiquido
        {
            get
            {
                return (
                        from a in Itens
                        where !a.Cancelado
                        select a
                        ).Sum(a => a.TotalPesoLiquido);
            }
        }

        /// <summary>
        /// Starts as a shared empty sequence typed through covariance. A caller supplies the real
        /// units by assigning a new sequence.
        /// </summary>
        public virtual IEnumerable<UnidadeMedidaDto> UnidadesMedida
        {
            get
            {
                return unidadesMedida;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'IEnumerable<UnidadeMedidaDto> MovimentacaoDto.UnidadesMedida()' to null.");
                }
                unidadesMedida = value;
            }
        }

        public virtual decimal TotalIcmsDesonerado { get; set; }

        /// <summary>
        /// Not virtual. It defaults to an empty string and, like the other strings here, refuses
        /// null.
        /// </summary>
        public string Texto
        {
            get
            {
                return texto;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'string MovimentacaoDto.Texto()' to null.");
                }
                texto = value;
            }
        }

        public string DevolucaoId
        {
            get
            {
                return devolucaoId;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'string MovimentacaoDto.DevolucaoId()' to null.");
                }
                devolucaoId = value;
            }
        }

        /// <summary>
        /// A stored flag set by callers. Unlike Saida, it is not derived from Tipo.
        /// </summary>
        public virtual bool IsMovimentacaoEfetivacaoSaida { get; set; }

        /// <summary>
        /// Stored independently of VendaOrgaoGovernamental and OrgaoGovernamental. This class keeps
        /// no link between the three.
        /// </summary>
        public virtual bool VendaGovernamental { get; set; }

        /// <summary>
        /// DadosEntrega and the other Dados... blocks that follow each start as their own ...Null
        /// instance. Each can be replaced independently.
        /// </summary>
        public virtual DadosEntregaDto DadosEntrega
        {
            get
            {
                return dadosEntrega;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'DadosEntregaDto MovimentacaoDto.DadosEntrega()' to null.");
                }
                dadosEntrega = value;
            }
        }

        public virtual DadosObraDto DadosObra
        {
            get
            {
                return dadosObra;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'DadosObraDto MovimentacaoDto.DadosObra()' to null.");
                }
                dadosObra = value;
            }
        }

        public virtual DadosImovelDto DadosImovel
        {
            get
            {
                return dadosImovel;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'DadosImovelDto MovimentacaoDto.DadosImovel()' to null.");
                }
                dadosImovel = value;
            }
        }

        public virtual DadosEventoDto DadosEvento
        {
            get
            {
                return dadosEvento;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'DadosEventoDto MovimentacaoDto.DadosEvento()' to null.");
                }
                dadosEvento = value;
            }
        }

        /// <summary>
        /// Stored as given. The class does not compute Troco from it.
        /// </summary>
        public virtual decimal ValorParaCalculoTroco { get; set; }

        public virtual string DescricaoTipoPagamentoDelivery
        {
            get
            {
                return descricaoTipoPagamentoDelivery;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'string MovimentacaoDto.DescricaoTipoPagamentoDelivery()' to null.");
                }
                descricaoTipoPagamentoDelivery = value;
            }
        }

        public virtual string NumeroPedidoEcommerce
        {
            get
            {
                return numeroPedidoEcommerce;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'string MovimentacaoDto.NumeroPedidoEcommerce()' to null.");
                }
                numeroPedidoEcommerce = value;
            }
        }

        public virtual DadosRetiradaDto DadosRetirada
        {
            get
            {
                return dadosRetirada;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'DadosRetiradaDto MovimentacaoDto.DadosRetirada()' to null.");
                }
                dadosRetirada = value;
            }
        }

        public virtual DadosAgropecuariosDto DadosAgropecuarios
        {
            get
            {
                return dadosAgropecuarios;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'DadosAgropecuariosDto MovimentacaoDto.DadosAgropecuarios()' to null.");
                }
                dadosAgropecuarios = value;
            }
        }

        public virtual string GestaoContratoReferencia
        {
            get
            {
                return gestaoContratoReferencia;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'string MovimentacaoDto.GestaoContratoReferencia()' to null.");
                }
                gestaoContratoReferencia = value;
            }
        }

        public virtual DadosVeiculoMaquinaEquipamentoDto DadosVeiculoMaquinaEquipamento
        {
            get
            {
                return dadosVeiculoMaquinaEquipamento;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'DadosVeiculoMaquinaEquipamentoDto MovimentacaoDto.DadosVeiculoMaquinaEquipamento()' to null.");
                }
                dadosVeiculoMaquinaEquipamento = value;
            }
        }

        public virtual IntermediadorTransacaoDto IntermediadorTransacao
        {
            get
            {
                return intermediadorTransacao;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'IntermediadorTransacaoDto MovimentacaoDto.IntermediadorTransacao()' to null.");
                }
                intermediadorTransacao = value;
            }
        }

        public virtual IndicadorLocalOperacaoDto IndicadorLocalOperacao
        {
            get
            {
                return indicadorLocalOperacao;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'IndicadorLocalOperacaoDto MovimentacaoDto.IndicadorLocalOperacao()' to null.");
                }
                indicadorLocalOperacao = value;
            }
        }

        public virtual bool VendaOrgaoGovernamental { get; set; }

        /// <summary>
        /// Stored as given, starting at 0. No range is enforced here, so any decimal is accepted.
        /// </summary>
        public virtual decimal PercentualReducaoAliquota { get; set; }

        /// <summary>
        /// An empty string by default. The setter checks only for null and applies no format or
        /// length rule to the key.
        /// </summary>
        public virtual string ChaveAcessoDocumentoAnteriorGovernamental
        {
            get
            {
                return chaveAcessoDocumentoAnteriorGovernamental;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'string MovimentacaoDto.ChaveAcessoDocumentoAnteriorGovernamental()' to null.");
                }
                chaveAcessoDocumentoAnteriorGovernamental = value;
            }
        }

        public virtual OperacaoComEntregaDomicilioDto OperacaoComEntregaDomicilio
        {
            get
            {
                return operacaoComEntregaDomicilio;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'OperacaoComEntregaDomicilioDto MovimentacaoDto.OperacaoComEntregaDomicilio()' to null.");
                }
                operacaoComEntregaDomicilio = value;
            }
        }

        public virtual bool PermiteMultiplosServicos { get; set; }

        /// <summary>
        /// The flag and ValorCashbackUtilizado below are set separately, and nothing here ties one
        /// to the other.
        /// </summary>
        public virtual bool UtilizouCashback { get; set; }

        public virtual decimal ValorCashbackUtilizado { get; set; }

        public virtual IEnumerable<OperacaoFiscalDto> OperacoesFiscais
        {
            get
            {
                return operacoesFiscais;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'IEnumerable<OperacaoFiscalDto> MovimentacaoDto.OperacoesFiscais()' to null.");
                }
                operacoesFiscais = value;
            }
        }

        /// <summary>
        /// Empty by default. Like every string setter here, it accepts empty and rejects null.
        /// </summary>
        public virtual string ControleContingencia
        {
            get
            {
                return controleContingencia;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'string MovimentacaoDto.ControleContingencia()' to null.");
                }
                controleContingencia = value;
            }
        }

        public virtual bool OrigemAgendamento { get; set; }

        /// <summary>
        /// Empty by default. The sequence is kept as assigned, including order and any repeated
        /// references.
        /// </summary>
        public virtual IEnumerable<string> PagamentosMescladosReferencia
        {
            get
            {
                return pagamentosMescladosReferencia;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'IEnumerable<string> MovimentacaoDto.PagamentosMescladosReferencia()' to null.");
                }
                pagamentosMescladosReferencia = value;
            }
        }

        public virtual bool MovimentacaoItemFinanceiro { get; set; }

        public virtual bool Duplicando { get; set; }

        public virtual bool Faturando { get; set; }

        public virtual decimal TotalCustoAdicional { get; set; }

        /// <summary>
        /// Same storage rule as PagamentosMescladosReferencia: an empty default, null refused, and
        /// the caller's sequence kept without copying.
        /// </summary>
        public virtual IEnumerable<string> Tickets
        {
            get
            {
                return tickets;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'IEnumerable<string> MovimentacaoDto.Tickets()' to null.");
                }
                tickets = value;
            }
        }

        /// <summary>
        /// This and the next four enum properties have no initialiser, so each starts at the zero
        /// value of its enum.
        /// </summary>
        public virtual MelriRa.Infrastructure.Crosscutting.Enum.TiposVinculoPrestacao TipoVinculoPrestacao { get; set; }

        public virtual MelriRa.Infrastructure.Crosscutting.Enum.TiposFomentoPrestador TipoFomentoPrestador { get; set; }

        public virtual MelriRa.Infrastructure.Crosscutting.Enum.TiposFomentoTomador TipoFomentoTomador { get; set; }

        public virtual MelriRa.Infrastructure.Crosscutting.Enum.TiposMovimentacaoBens TipoMovimentacaoBens { get; set; }

        public virtual MelriRa.Infrastructure.Crosscutting.Enum.TiposMdic TipoMdic { get; set; }

        /// <summary>
        /// Compares the IBGE UF codes of the company's and of Pessoa's principal addresses. A
        /// missing Municipio or UF becomes null, so two missing codes count as equal and give
        /// false, while one known and one missing code give true. Example: codes 35 and 35 give
        /// false; 35 and 41 give true.
        /// </summary>
        public virtual bool Interestadual
        {
            get
            {
                // EnderecoPrincipal itself is dereferenced without ?., so only the Municipio and
                // UF steps tolerate null.
                var ufEmpresa = Empresa.EnderecoPrincipal.Municipio?.UF?.CodigoIbge;
                var ufCliente = Pessoa.EnderecoPrincipal.Municipio?.UF?.CodigoIbge;

                return (ufEmpresa != ufCliente);
            }
        }

        /// <summary>
        /// Sets Id to an empty string, not null. Numero, the items and all other data stay as they
        /// are.
        /// </summary>
        public void LimparId()
        {
            Id = string.Empty;
        }

        /// <summary>
        /// Replaces Historicos with a new empty list instead of clearing the old one. Any other
        /// holder of the old list still sees its entries.
        /// </summary>
        public void LimparHistorico()
        {
            Historicos = new List<HistoricoDto>();
        }

        /// <summary>
        /// Swaps in a freshly constructed SituacaoMovimentacaoDto. The previous instance is
        /// dropped, not modified.
        /// </summary>
        public void LimparSituacao()
        {
            Situacao = new SituacaoMovimentacaoDto();
        }

        /// <summary>
        /// Replaces the construction-time DateTime.Now with DataInclusao. Call it after
        /// DataInclusao has its final value, because later changes to DataInclusao are not
        /// mirrored.
        /// </summary>
        public void PreencherDataPrevisao()
        {
            DataHoraPrevisao = DataInclusao;
        }

        /// <summary>
        /// Clears only the Observacao held by StatusDocumentoAuxiliarOrdemServico, which is
        /// dereferenced without a null check. This object's own Observacao is left untouched.
        /// </summary>
        public void LimparObservacaoDavOs()
        {
            StatusDocumentoAuxiliarOrdemServico.Observacao = string.Empty;
        }

        /// <summary>
        /// Returns the same text as ToText but calls HelperEnum directly. A subclass that overrides
        /// ToText therefore does not change what ToString returns.
        /// </summary>
        public override string ToString()
        {
            return $"{HelperEnum.RetornarDescricao(Tipo)} nº: {Numero}";
        }
    }
}
