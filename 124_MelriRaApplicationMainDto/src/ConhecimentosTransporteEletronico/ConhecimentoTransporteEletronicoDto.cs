/*
 * Holds the data of one electronic transport document (CT-e or CT-e OS): the parties, default and
 * chosen fiscal operations, cargo, values, taxes, financial settings, delivery window, related
 * access keys, status and history. Each reference, string and sequence property sits on a private
 * field that starts at a placeholder subtype, a fresh instance, an empty string or an empty
 * sequence. Setters reject null with ArgumentNullException, so readers can navigate without null
 * checks, and a missing value shows up as a placeholder instance. A few computed members read
 * these fields: ObterTomador picks the paying party from TipoTomador, ImpostoParaOutraUf compares
 * that party's state code with the company's, and Duplicar resets the identity fields to prepare a
 * copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    /// <summary>
    /// Registers the placeholder subtype with the data contract serializer, so an instance of
    /// ConhecimentoTransporteEletronicoDtoNull can be sent wherever this type is declared.
    /// </summary>
    [KnownType(typeof(ConhecimentoTransporteEletronicoDtoNull))]
    public class ConhecimentoTransporteEletronicoDto : EntityVersaoDto
    {
        /// <summary>
        /// Calls IsNot against the placeholder subtype that the backing field below starts with.
        /// The answer therefore stays tied to that default until a real outros serviços DTO is
        /// assigned, and both TipoCteToText and any caller branching on document kind follow from
        /// it.
        /// </summary>
        public virtual bool IsCteOutrosServicos { get => ConhecimentoTransporteEletronicoOutrosServicos.IsNot<ConhecimentoTransporteEletronicoOutrosServicosDtoNull>(); }
        public virtual string TipoCteToText
        {
            get
            {
                // Yields "CT-e" when the outros serviços reference is still the placeholder and
                // "CT-e OS" otherwise, so assigning that reference alone changes the label.
                if (!IsCteOutrosServicos)
                {
                    return @"CT-e";
                }

                return @"CT-e OS";
            }
        }
        /// <summary>
        /// Starts at the placeholder rather than null, so IsCteOutrosServicos can be read on a new
        /// instance without throwing.
        /// </summary>
        private ConhecimentoTransporteEletronicoOutrosServicosDto conhecimentoTransporteEletronicoOutrosServicos = new ConhecimentoTransporteEletronicoOutrosServicosDtoNull();
        /// <summary>
        /// The getter's throw is reached only if the field ends up null without passing through the
        /// setter, which rejects null.
        /// </summary>
        public virtual ConhecimentoTransporteEletronicoOutrosServicosDto ConhecimentoTransporteEletronicoOutrosServicos { get => conhecimentoTransporteEletronicoOutrosServicos ?? throw new InvalidOperationException();
            set => conhecimentoTransporteEletronicoOutrosServicos = value ?? throw new ArgumentNullException(nameof(value));
        }
        /// <summary>
        /// Remetente, Destinatario, Expedidor, Recebedor and Tomador each start at PessoaDtoNull,
        /// and ObterTomador chooses among them by TipoTomador.
        /// </summary>
        private PessoaDto remetente = new PessoaDtoNull();
        public virtual PessoaDto Remetente { get => remetente ?? throw new InvalidOperationException();
            set => remetente = value ?? throw new ArgumentNullException(nameof(value));
        }
        /// <summary>
        /// Two default pairs are kept, one for internal and one for interstate operations, each a
        /// CFOP plus its nature text. Nothing in this class chooses between them or copies either
        /// pair into OperacaoFiscal and NaturezaOperacao.
        /// </summary>
        private OperacaoFiscalDto cfopPadraoCteOperacaoInterna = new OperacaoFiscalDtoNull();
        public virtual OperacaoFiscalDto CfopPadraoCteOperacaoInterna { get => cfopPadraoCteOperacaoInterna ?? throw new InvalidOperationException();
            set => cfopPadraoCteOperacaoInterna = value ?? throw new ArgumentNullException(nameof(value));
        }
        private string naturezaOperacaoPadraoCteOperacaoInterna = string.Empty;
        public virtual string NaturezaOperacaoPadraoCteOperacaoInterna { get => naturezaOperacaoPadraoCteOperacaoInterna ?? throw new InvalidOperationException();
            set => naturezaOperacaoPadraoCteOperacaoInterna = value ?? throw new ArgumentNullException(nameof(value));
        }
        private OperacaoFiscalDto cfopPadraoCteOperacaoInterestadual = new OperacaoFiscalDtoNull();
        public virtual OperacaoFiscalDto CfopPadraoCteOperacaoInterestadual { get => cfopPadraoCteOperacaoInterestadual ?? throw new InvalidOperationException();
            set => cfopPadraoCteOperacaoInterestadual = value ?? throw new ArgumentNullException(nameof(value));
        }
        private string naturezaOperacaoPadraoCteOperacaoInterestadual = string.Empty;
        public virtual string NaturezaOperacaoPadraoCteOperacaoInterestadual { get => naturezaOperacaoPadraoCteOperacaoInterestadual ?? throw new InvalidOperationException();
            set => naturezaOperacaoPadraoCteOperacaoInterestadual = value ?? throw new ArgumentNullException(nameof(value));
        }
        private PessoaDto destinatario = new PessoaDtoNull();
        public virtual PessoaDto Destinatario { get => destinatario ?? throw new InvalidOperationException();
            set => destinatario = value ?? throw new ArgumentNullException(nameof(value));
        }
        private PessoaDto expedidor = new PessoaDtoNull();
        public virtual PessoaDto Expedidor { get => expedidor ?? throw new InvalidOperationException();
            set => expedidor = value ?? throw new ArgumentNullException(nameof(value));
        }
        private PessoaDto recebedor = new PessoaDtoNull();
        public virtual PessoaDto Recebedor { get => recebedor ?? throw new InvalidOperationException();
            set => recebedor = value ?? throw new ArgumentNullException(nameof(value));
        }
        /// <summary>
        /// Returned by ObterTomador only when TipoTomador is Tomador; in every other case this
        /// party is ignored there.
        /// </summary>
        private PessoaDto tomador = new PessoaDtoNull();
        public virtual PessoaDto Tomador { get => tomador ?? throw new InvalidOperationException();
            set => tomador = value ?? throw new ArgumentNullException(nameof(value));
        }
        /// <summary>
        /// ImpostoParaOutraUf compares this party's main-address state CodigoIbge with the
        /// tomador's.
        /// </summary>
        private PessoaDto empresa = new PessoaDtoNull();
        public virtual PessoaDto Empresa { get => empresa ?? throw new InvalidOperationException();
            set => empresa = value ?? throw new ArgumentNullException(nameof(value));
        }
        /// <summary>
        /// Defaults to the moment of construction; Duplicar stamps it again with the current time.
        /// </summary>
        public virtual DateTime DataHoraEmissao { get; set; } = DateTime.Now;
        private SequenciaMovimentacaoDto sequencia = new SequenciaMovimentacaoDtoNull();
        public virtual SequenciaMovimentacaoDto Sequencia { get => sequencia ?? throw new InvalidOperationException();
            set => sequencia = value ?? throw new ArgumentNullException(nameof(value));
        }
        private string serie = string.Empty;
        public virtual string Serie { get => serie ?? throw new InvalidOperationException();
            set => serie = value ?? throw new ArgumentNullException(nameof(value));
        }
        private string sequenciaReferencia = string.Empty;
        public virtual string SequenciaReferencia { get => sequenciaReferencia ?? throw new InvalidOperationException();
            set => sequenciaReferencia = value ?? throw new ArgumentNullException(nameof(value));
        }
        /// <summary>
        /// Unlike its neighbours this property is not virtual. The default is an empty
        /// List&lt;SequenciaMovimentacaoDtoNull&gt; exposed through IEnumerable covariance, so a
        /// cast of the default to List&lt;SequenciaMovimentacaoDto&gt; will not succeed.
        /// </summary>
        private IEnumerable<SequenciaMovimentacaoDto> opcoesSequenciaMovimentacao =  new List<SequenciaMovimentacaoDtoNull>();
        public IEnumerable<SequenciaMovimentacaoDto> OpcoesSequenciaMovimentacao { get => opcoesSequenciaMovimentacao ?? throw new InvalidOperationException();
            set => opcoesSequenciaMovimentacao = value ?? throw new ArgumentNullException(nameof(value));
        }
        public virtual TipoServicoCTe TipoServico { get; set; }
        public virtual TipoCte Tipo { get; set; }
        /// <summary>
        /// Duplicar resets it to 0.
        /// </summary>
        public virtual long Numero { get; set; }
        /// <summary>
        /// Empty until assigned, and Duplicar leaves it untouched, so a duplicate still carries the
        /// source document's key until the caller replaces it.
        /// </summary>
        private string chaveAcesso = string.Empty;
        public virtual string ChaveAcesso { get => chaveAcesso ?? throw new InvalidOperationException();
            set => chaveAcesso = value ?? throw new ArgumentNullException(nameof(value));
        }
        /// <summary>
        /// These are the fiscal operation and nature text actually chosen for the document,
        /// separate from the internal and interstate defaults above.
        /// </summary>
        private OperacaoFiscalDto operacaoFiscal = new OperacaoFiscalDtoNull();
        public virtual OperacaoFiscalDto OperacaoFiscal { get => operacaoFiscal ?? throw new InvalidOperationException();
            set => operacaoFiscal = value ?? throw new ArgumentNullException(nameof(value));
        }
        private string naturezaOperacao = string.Empty;
        public virtual string NaturezaOperacao { get => naturezaOperacao ?? throw new InvalidOperationException();
            set => naturezaOperacao = value ?? throw new ArgumentNullException(nameof(value));
        }
        /// <summary>
        /// Because of this default, ObterTomador on a new instance returns Destinatario.
        /// </summary>
        public virtual TipoTomador TipoTomador { get; set; } = TipoTomador.DestinatarioDaNfe;
        /// <summary>
        /// Collections start empty and the setter refuses null, so clearing one means assigning an
        /// empty sequence.
        /// </summary>
        private IEnumerable<ConhecimentoTransporteEletronicoNfeDto> nfes = Enumerable.Empty<ConhecimentoTransporteEletronicoNfeDto>();
        public virtual IEnumerable<ConhecimentoTransporteEletronicoNfeDto> Nfes { get => nfes ?? throw new InvalidOperationException();
            set => nfes = value ?? throw new ArgumentNullException(nameof(value));
        }
        private string produtoPredominante = string.Empty;
        public virtual string ProdutoPredominante { get => produtoPredominante ?? throw new InvalidOperationException();
            set => produtoPredominante = value ?? throw new ArgumentNullException(nameof(value));
        }
        /// <summary>
        /// Plain decimals defaulting to 0. No relation between cargo value and insured value is
        /// enforced here.
        /// </summary>
        public virtual decimal ValorCarga { get; set; }
        public virtual decimal ValorAverbacao { get; set; }
        public virtual OutraCaracteristicaCarga OutraCaracteristicaCarga { get; set; }
        private IEnumerable<QuantidadeCargaDto> quantidadesCarga = Enumerable.Empty<QuantidadeCargaDto>();
        public virtual IEnumerable<QuantidadeCargaDto> QuantidadesCarga { get => quantidadesCarga ?? throw new InvalidOperationException();
            set => quantidadesCarga = value ?? throw new ArgumentNullException(nameof(value));
        }
        /// <summary>
        /// ValorPrestacaoServico, ValorReceber and the component list are stored independently.
        /// Nothing here sums the components or checks them against the totals.
        /// </summary>
        public virtual decimal ValorPrestacaoServico { get; set; }
        public virtual decimal ValorReceber { get; set; }
        private IEnumerable<ComponenteValorPrestacaoDto> componentesValorPrestacao = Enumerable.Empty<ComponenteValorPrestacaoDto>();
        public virtual IEnumerable<ComponenteValorPrestacaoDto> ComponentesValorPrestacao { get => componentesValorPrestacao ?? throw new InvalidOperationException();
            set => componentesValorPrestacao = value ?? throw new ArgumentNullException(nameof(value));
        }
        public virtual decimal ValorTotalTributos { get; set; }
        /// <summary>
        /// Unlike most references, the tax holders start as real instances rather than
        /// placeholders, so their fields can be filled in directly.
        /// </summary>
        private ImpostoDto imposto = new ImpostoDto();
        public virtual ImpostoDto Imposto { get => imposto ?? throw new InvalidOperationException();
            set => imposto = value ?? throw new ArgumentNullException(nameof(value));
        }
        private ImpostoReformaTributariaDto impostoReformaTributaria = new ImpostoReformaTributariaDto();
        public virtual ImpostoReformaTributariaDto ImpostoReformaTributaria { get => impostoReformaTributaria ?? throw new InvalidOperationException();
            set => impostoReformaTributaria = value ?? throw new ArgumentNullException(nameof(value));
        }
        public virtual TipoGlobalizado TipoGlobalizado { get; set; }
        private CentroCustoDto centroCusto = new CentroCustoDtoNull();
        public virtual CentroCustoDto CentroCusto { get => centroCusto ?? throw new InvalidOperationException();
            set => centroCusto = value ?? throw new ArgumentNullException(nameof(value));
        }
        private PlanoContaDto planoConta = new PlanoContaDtoNull();
        public virtual PlanoContaDto PlanoConta { get => planoConta ?? throw new InvalidOperationException();
            set => planoConta = value ?? throw new ArgumentNullException(nameof(value));
        }
        private ContaDto conta = new ContaDtoNull();
        public virtual ContaDto Conta { get => conta ?? throw new InvalidOperationException();
            set => conta = value ?? throw new ArgumentNullException(nameof(value));
        }
        /// <summary>
        /// The default is an empty sequence of the placeholder type, exposed as
        /// IEnumerable&lt;ContaDto&gt; through covariance. FormasPagamento below follows the same
        /// scheme.
        /// </summary>
        private IEnumerable<ContaDto> contas = Enumerable.Empty<ContaDtoNull>();
        public virtual IEnumerable<ContaDto> Contas { get => contas ?? throw new InvalidOperationException();
            set => contas = value ?? throw new ArgumentNullException(nameof(value));
        }
        /// <summary>
        /// Starts as an empty List&lt;PagamentoRecebimentoDto&gt;, so a caller holding the default
        /// can cast it to that list type.
        /// </summary>
        private IEnumerable<PagamentoRecebimentoDto> parcelas = new List<PagamentoRecebimentoDto>();
        public virtual IEnumerable<PagamentoRecebimentoDto> Parcelas { get => parcelas ?? throw new InvalidOperationException();
            set => parcelas = value ?? throw new ArgumentNullException(nameof(value));
        }
        private FormaPagamentoDto formaPagamento = new FormaPagamentoDtoNull();
        public virtual FormaPagamentoDto FormaPagamento { get => formaPagamento ?? throw new InvalidOperationException();
            set => formaPagamento = value ?? throw new ArgumentNullException(nameof(value));
        }
        private IEnumerable<FormaPagamentoDto> formasPagamento = Enumerable.Empty<FormaPagamentoDtoNull>();
        public virtual IEnumerable<FormaPagamentoDto> FormasPagamento { get => formasPagamento ?? throw new InvalidOperationException();
            set => formasPagamento = value ?? throw new ArgumentNullException(nameof(value));
        }
        public virtual TipoFaturamentoCte TipoFaturamento { get; set; }
        public virtual PessoaFinanceiroCte PessoaFinanceiro { get; set; }
        /// <summary>
        /// Maps TipoTomador to one of the party properties. Those getters already throw rather than
        /// return null, so the result is never null. For example, with the default
        /// DestinatarioDaNfe it returns Destinatario, which is still PessoaDtoNull until assigned.
        /// An enum value outside the five listed falls to the discard arm and gets a new
        /// PessoaDtoNull on each call.
        /// </summary>
        public PessoaDto ObterTomador()
        {
            return TipoTomador switch
            {
                TipoTomador.Remetente => Remetente ?? throw new InvalidOperationException(), 
                TipoTomador.Expedidor => Expedidor ?? throw new InvalidOperationException(), 
                TipoTomador.Recebedor => Recebedor ?? throw new InvalidOperationException(), 
                TipoTomador.DestinatarioDaNfe => Destinatario ?? throw new InvalidOperationException(), 
                TipoTomador.Tomador => Tomador ?? throw new InvalidOperationException(), 
                _ => new PessoaDtoNull() ?? throw new InvalidOperationException()
            };
        }
        /// <summary>
        /// Uses Is and IsNot against the placeholder types to separate three cases. If the tomador
        /// is the placeholder or its Estrangeiro is not EstrangeiroDtoNull, the result is false.
        /// Otherwise the result is true only when Empresa's main-address state CodigoIbge does not
        /// Equals the tomador's. Example: company and tomador with different state codes gives
        /// true, the same code gives false, and a tomador with a real Estrangeiro gives false
        /// regardless of codes.
        /// </summary>
        public bool ImpostoParaOutraUf
        {
            get
            {
                // ObterTomador is re-evaluated at each use, so a TipoTomador change between reads
                // changes which party is compared.
                if (ObterTomador().IsNot<PessoaDtoNull>() && ObterTomador().Estrangeiro.Is<EstrangeiroDtoNull>())
                {
                    return !Empresa.EnderecoPrincipal.Municipio.UF.CodigoIbge.Equals(ObterTomador().EnderecoPrincipal.Municipio.UF.CodigoIbge);
                }

                return false;
            }
        }
        /// <summary>
        /// Starts as the placeholder, unlike Imposto and ImpostoReformaTributaria, which start as
        /// real instances.
        /// </summary>
        private ImpostoPartilhaDto impostoPartilha = new ImpostoPartilhaDtoNull();
        public virtual ImpostoPartilhaDto ImpostoPartilha { get => impostoPartilha ?? throw new InvalidOperationException();
            set => impostoPartilha = value ?? throw new ArgumentNullException(nameof(value));
        }
        private string informacoesAdicionaisInteresseFiscoImposto = string.Empty;
        public virtual string InformacoesAdicionaisInteresseFiscoImposto { get => informacoesAdicionaisInteresseFiscoImposto ?? throw new InvalidOperationException();
            set => informacoesAdicionaisInteresseFiscoImposto = value ?? throw new ArgumentNullException(nameof(value));
        }
        private string rntrc = string.Empty;
        public virtual string Rntrc { get => rntrc ?? throw new InvalidOperationException();
            set => rntrc = value ?? throw new ArgumentNullException(nameof(value));
        }
        /// <summary>
        /// Both dates default to today at midnight, so the delivery range starts as a single day.
        /// </summary>
        public virtual DateTime DataEntrega { get; set; } = System.DateTime.Today;
        public virtual DateTime DataEntregaFinal { get; set; } = System.DateTime.Today;
        /// <summary>
        /// The default is a TimeSpan as long as the current DateTime's full tick count. Its Days
        /// component is the day count since the start of DateTime's range, while its Hours, Minutes
        /// and Seconds components match the clock time at construction.
        /// </summary>
        public virtual TimeSpan HoraEntrega { get; set; } = TimeSpan.FromTicks(System.DateTime.Now.Ticks);
        public virtual TimeSpan HoraEntregaFinal { get; set; } = TimeSpan.FromTicks(System.DateTime.Now.Ticks);
        private IEnumerable<OrdemColetaDto> ordensColeta = Enumerable.Empty<OrdemColetaDto>();
        public virtual IEnumerable<OrdemColetaDto> OrdensColeta { get => ordensColeta ?? throw new InvalidOperationException();
            set => ordensColeta = value ?? throw new ArgumentNullException(nameof(value));
        }
        /// <summary>
        /// Start and end municipalities default to MunicipioDtoNull until assigned.
        /// </summary>
        private MunicipioDto municipioInicio = new MunicipioDtoNull();
        public virtual MunicipioDto MunicipioInicio { get => municipioInicio ?? throw new InvalidOperationException();
            set => municipioInicio = value ?? throw new ArgumentNullException(nameof(value));
        }
        private MunicipioDto municipioFim = new MunicipioDtoNull();
        public virtual MunicipioDto MunicipioFim { get => municipioFim ?? throw new InvalidOperationException();
            set => municipioFim = value ?? throw new ArgumentNullException(nameof(value));
        }
        private string observacoesRetirada = string.Empty;
        public virtual string ObservacoesRetirada { get => observacoesRetirada ?? throw new InvalidOperationException();
            set => observacoesRetirada = value ?? throw new ArgumentNullException(nameof(value));
        }
        public virtual TipoData TipoDataEntrega { get; set; }
        public virtual TipoHora TipoHoraEntrega { get; set; }
        /// <summary>
        /// Defaults to today. The anulação, complemento and substituição keys below start empty,
        /// and nothing in this class fills them.
        /// </summary>
        public virtual DateTime DataAnulacao { get; set; } = DateTime.Today;
        private string chaveAcessoAnulacao = string.Empty;
        public virtual string ChaveAcessoAnulacao { get => chaveAcessoAnulacao ?? throw new InvalidOperationException();
            set => chaveAcessoAnulacao = value ?? throw new ArgumentNullException(nameof(value));
        }
        private string chaveAcessoComplemento = string.Empty;
        public virtual string ChaveAcessoComplemento { get => chaveAcessoComplemento ?? throw new InvalidOperationException();
            set => chaveAcessoComplemento = value ?? throw new ArgumentNullException(nameof(value));
        }
        private string chaveAcessoSubstituido = string.Empty;
        public virtual string ChaveAcessoSubstituido { get => chaveAcessoSubstituido ?? throw new InvalidOperationException();
            set => chaveAcessoSubstituido = value ?? throw new ArgumentNullException(nameof(value));
        }
        private string chaveAcessoSubstituidoAnulacao = string.Empty;
        public virtual string ChaveAcessoSubstituidoAnulacao { get => chaveAcessoSubstituidoAnulacao ?? throw new InvalidOperationException();
            set => chaveAcessoSubstituidoAnulacao = value ?? throw new ArgumentNullException(nameof(value));
        }
        /// <summary>
        /// A sequence of strings, empty by default, with the same null-rejecting setter as the
        /// other collections.
        /// </summary>
        private IEnumerable<string> documentosAutorizadosObterXml = Enumerable.Empty<string>();
        public virtual IEnumerable<string> DocumentosAutorizadosObterXml { get => documentosAutorizadosObterXml ?? throw new InvalidOperationException();
            set => documentosAutorizadosObterXml = value ?? throw new ArgumentNullException(nameof(value));
        }
        /// <summary>
        /// Defaults to DocumentoAuxiliarCte.
        /// </summary>
        public virtual OrientacaoFolha TipoImpressao { get; set; } = OrientacaoFolha.DocumentoAuxiliarCte;
        private IEnumerable<DocumentoAnteriorDto> documentosAnteriores = Enumerable.Empty<DocumentoAnteriorDto>();
        public virtual IEnumerable<DocumentoAnteriorDto> DocumentosAnteriores { get => documentosAnteriores ?? throw new InvalidOperationException();
            set => documentosAnteriores = value ?? throw new ArgumentNullException(nameof(value));
        }
        private IEnumerable<ServicoMultimodalDto> servicosMultimodal = Enumerable.Empty<ServicoMultimodalDto>();
        public virtual IEnumerable<ServicoMultimodalDto> ServicosMultimodal { get => servicosMultimodal ?? throw new InvalidOperationException();
            set => servicosMultimodal = value ?? throw new ArgumentNullException(nameof(value));
        }
        private string caracteristicaAdicionalServico = string.Empty;
        public virtual string CaracteristicaAdicionalServico { get => caracteristicaAdicionalServico ?? throw new InvalidOperationException();
            set => caracteristicaAdicionalServico = value ?? throw new ArgumentNullException(nameof(value));
        }
        private string caracteristicaAdicionalTransporte = string.Empty;
        public virtual string CaracteristicaAdicionalTransporte { get => caracteristicaAdicionalTransporte ?? throw new InvalidOperationException();
            set => caracteristicaAdicionalTransporte = value ?? throw new ArgumentNullException(nameof(value));
        }
        private string observacoesInteresseContribuinte = string.Empty;
        public virtual string ObservacoesInteresseContribuinte { get => observacoesInteresseContribuinte ?? throw new InvalidOperationException();
            set => observacoesInteresseContribuinte = value ?? throw new ArgumentNullException(nameof(value));
        }
        private string observacoesInteresseFisco = string.Empty;
        public virtual string ObservacoesInteresseFisco { get => observacoesInteresseFisco ?? throw new InvalidOperationException();
            set => observacoesInteresseFisco = value ?? throw new ArgumentNullException(nameof(value));
        }
        /// <summary>
        /// Starts as a real SituacaoMovimentacaoDto, and Duplicar does not reset it.
        /// </summary>
        private SituacaoMovimentacaoDto situacao = new SituacaoMovimentacaoDto();
        public virtual SituacaoMovimentacaoDto Situacao { get => situacao ?? throw new InvalidOperationException();
            set => situacao = value ?? throw new ArgumentNullException(nameof(value));
        }
        private IEnumerable<SituacaoMovimentacaoDto> situacoesDisponiveis = Enumerable.Empty<SituacaoMovimentacaoDto>();
        public virtual IEnumerable<SituacaoMovimentacaoDto> SituacoesDisponiveis { get => situacoesDisponiveis ?? throw new InvalidOperationException();
            set => situacoesDisponiveis = value ?? throw new ArgumentNullException(nameof(value));
        }
        /// <summary>
        /// Starts as an empty list, which Historico depends on being filled.
        /// </summary>
        private IEnumerable<HistoricoDto> historicos = new List<HistoricoDto>();
        public virtual IEnumerable<HistoricoDto> Historicos { get => historicos ?? throw new InvalidOperationException();
            set => historicos = value ?? throw new ArgumentNullException(nameof(value));
        }
        /// <summary>
        /// Returns the last entry of Historicos, for example the third of three. With the default
        /// empty list, LastOrDefault yields null and the getter throws InvalidOperationException,
        /// so at least one history entry must exist before this is read.
        /// </summary>
        public virtual HistoricoDto Historico { get => Historicos.LastOrDefault() ?? throw new InvalidOperationException();
        }
        private string observacoesGerais = string.Empty;
        public virtual string ObservacoesGerais { get => observacoesGerais ?? throw new InvalidOperationException();
            set => observacoesGerais = value ?? throw new ArgumentNullException(nameof(value));
        }
        /// <summary>
        /// Set to true by Duplicar; nothing in this class clears it.
        /// </summary>
        public virtual bool Duplicando { get; set; }
        /// <summary>
        /// Delegates to RetornarDescricao on the enum value and throws instead of returning null.
        /// TipoServicoToText below does the same for TipoServico.
        /// </summary>
        public string TipoToText
        {
            get => Tipo.RetornarDescricao() ?? throw new InvalidOperationException();
        }
        public string TipoServicoToText
        {
            get => TipoServico.RetornarDescricao() ?? throw new InvalidOperationException();
        }
        /// <summary>
        /// Clears the inherited Id to an empty string, sets Numero to 0, restamps DataHoraEmissao
        /// and raises Duplicando. Every other member keeps its value, including parties, NF-es,
        /// values, Sequencia, Situacao, Historicos and ChaveAcesso, so the copy is the same
        /// document with only its identity and number reset.
        /// </summary>
        public void Duplicar()
        {
            Id = string.Empty;
            Numero = 0;
            DataHoraEmissao = System.DateTime.Now;
            Duplicando = true;
        }
    }
}
