using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesEntrega;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// Overrides of MovimentacaoDto that hold no data of their own. The type is instantiated
    /// directly and has no extra constructor logic, so each instance starts with the same defaults.
    /// Instances do not share the settable values, because each instance has its own backing
    /// fields.
    /// </summary>
    public class MovimentacaoDtoNull : MovimentacaoDto
    {
        /// <summary>
        /// A new IntermediadorTransacaoDtoNull is created on each read, so two reads are never the
        /// same reference. Code that compares these objects by reference, or caches one and edits
        /// it, will not see a stable object.
        /// </summary>
        public override IntermediadorTransacaoDto IntermediadorTransacao { get { return new IntermediadorTransacaoDtoNull(); } }
        public override DadosRetiradaDto DadosRetirada { get { return new DadosRetiradaDtoNull(); } }
        /// <summary>
        /// An empty string, not null. Checks written as "== null" will not detect the null
        /// movimentação here; string.IsNullOrEmpty will.
        /// </summary>
        public override string IdPedidoMercadoLivre { get { return string.Empty; } }
        public override bool IsMovimentacaoEfetivacaoSaida { get { return false; } }
        public override StatusDocumentoAuxiliarOrdemServicoDto StatusDocumentoAuxiliarOrdemServico { get { return new StatusDocumentoAuxiliarOrdemServicoDtoNull(); } }
        /// <summary>
        /// This returns a plain CodigoDescricaoDto, not a Null variant, so its contents are
        /// whatever that type's parameterless constructor leaves. The same pattern is used by
        /// OrientacaoDanfe, FinalidadeEmissaoNfe, ModalidadeFrete and the other CodigoDescricaoDto
        /// members below.
        /// </summary>
        public override CodigoDescricaoDto TipoDavOs { get { return new CodigoDescricaoDto(); } }
        public override string DadosContratoDavOs { get { return string.Empty; } }
        /// <summary>
        /// DateTime.MinValue stands for "no date" throughout this class. Date arithmetic on it can
        /// underflow: for example, subtracting a day throws ArgumentOutOfRangeException.
        /// </summary>
        public override DateTime DataVencimentoContrato { get { return DateTime.MinValue; } }
        public override bool ImprimirPagamentoContratoLocacao { get { return false; } }
        public override bool ImportouXml { get { return false; } }
        public override string XmlTextoAutorizadoSat { get { return string.Empty; } }
        public override string XmlTextoCanceladoSat { get { return string.Empty; } }
        public override string XmlTextoAutorizadoNfceCompactadoGZip { get { return string.Empty; } }
        public override string NumeroFabricacaoSat { get { return string.Empty; } }
        /// <summary>
        /// This is an auto-property with a setter, so unlike the other dates it keeps an assigned
        /// value. It starts at DateTime.MinValue and returns that until something writes to it.
        /// </summary>
        public override DateTime DataHoraExecucao { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Enumerable.Empty of the Null subtype is returned through IEnumerable covariance as
        /// IEnumerable&lt;FormaPagamentoDto&gt;. The result is an empty sequence, so enumeration
        /// yields nothing and Count() is 0.
        /// </summary>
        public override IEnumerable<FormaPagamentoDto> FormasPagamento { get { return Enumerable.Empty<FormaPagamentoDtoNull>(); } }
        public override PessoaDto Empresa { get { return new PessoaDtoNull(); } }
        public override MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto SequenciaMovimentacao { get { return new MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDtoNull(); } }
        public override ModeloDocumentoFiscalDto Modelo { get { return new ModeloDocumentoFiscalDtoNull(); } }
        /// <summary>
        /// The result is a plain SituacaoMovimentacaoDto rather than a Null variant, and it is
        /// created fresh on each read.
        /// </summary>
        public override SituacaoMovimentacaoDto Situacao { get { return new SituacaoMovimentacaoDto(); } }
        public override PessoaDto VendedorResponsavel { get { return new PessoaDtoNull(); } }
        public override TabelaPrecoDto TabelaPreco { get { return new TabelaPrecoDtoNull(); } }
        public override Infrastructure.Crosscutting.Dto.Movimentacoes.IndicadorLocalOperacaoDto IndicadorLocalOperacao { get { return new Infrastructure.Crosscutting.Dto.Movimentacoes.IndicadorLocalOperacaoDtoNull(); } }
        public override DateTime DataHoraPrevisao { get { return DateTime.MinValue; } }
        /// <summary>
        /// Numero and the other numeric identifiers are 0. Code that treats 0 as "no number yet"
        /// will therefore treat the null object as unnumbered.
        /// </summary>
        public override Int64 Numero { get { return 0; } }
        public override Int32 NumeroPdvScanntech { get { return 0; } }
        public override bool ComissaoSubsidiada { get { return false; } }
        public override DateTime DataHoraEmissao { get { return DateTime.MinValue; } }
        /// <summary>
        /// A new empty List&lt;ItemDtoNull&gt; is returned on each read. Adding to it, for example
        /// after casting it back to a list, changes only that temporary list, and the next read is
        /// empty again.
        /// </summary>
        public override IEnumerable<ItemDto> Itens { get { return new List<ItemDtoNull>(); } }
        public override decimal TotalLiquidoServicos { get { return decimal.Zero; } }
        public override decimal TotalLiquidoProdutos { get { return decimal.Zero; } }
        public override decimal TotalProdutos { get { return decimal.Zero; } }
        public override decimal TotalServicos { get { return decimal.Zero; } }
        public override decimal TotalDescontoAplicado { get { return decimal.Zero; } }
        public override decimal TotalDescontoServicos { get { return decimal.Zero; } }
        public override decimal TotalDescontoProdutos { get { return decimal.Zero; } }
        public override decimal TotalOutrasDespesas { get { return decimal.Zero; } }
        public override decimal TotalFinanceiro { get { return decimal.Zero; } }
        /// <summary>
        /// Every total here and in the tax totals around it is decimal.Zero. Any sum or difference
        /// built from these members is therefore 0, and ratios that divide by Total would throw
        /// DivideByZeroException.
        /// </summary>
        public override decimal Total { get { return decimal.Zero; } }
        public override decimal TotalFrete { get { return decimal.Zero; } }
        public override decimal TotalSeguro { get { return decimal.Zero; } }
        public override decimal TotalImpostoImportacao { get { return decimal.Zero; } }
        public override decimal TotalAproximadoDosImpostos { get { return decimal.Zero; } }
        public override decimal TotalPisProdutos { get { return decimal.Zero; } }
        public override decimal TotalPisServicos { get { return decimal.Zero; } }
        public override decimal TotalCofinsProdutos { get { return decimal.Zero; } }
        public override decimal TotalCofinsServicos { get { return decimal.Zero; } }
        public override decimal TotalIss { get { return decimal.Zero; } }
        public override decimal TotalBaseCalculoIss { get { return decimal.Zero; } }
        public override decimal TotalIcms { get { return decimal.Zero; } }
        public override decimal TotalIbs { get { return decimal.Zero; } }
        public override decimal TotalIbsMunicipio { get { return decimal.Zero; } }
        public override decimal TotalCbs { get { return decimal.Zero; } }
        public override decimal TotalBaseCalculoIcms { get { return decimal.Zero; } }
        public override decimal TotalBaseCalculoIbsCbs { get { return decimal.Zero; } }
        public override decimal TotalIpi { get { return decimal.Zero; } }
        public override decimal TotalSubstituicaoTributaria { get { return decimal.Zero; } }
        public override decimal TotalBaseCalculoSubstituicaoTributaria { get { return decimal.Zero; } }
        public override decimal TotalIcmsDesonerado { get { return decimal.Zero; } }
        public override decimal TotalFundoCombatePobreza { get { return decimal.Zero; } }
        public override decimal TotalReducaoBaseCalculoIss { get { return decimal.Zero; } }
        public override decimal TotalIrrf { get { return decimal.Zero; } }
        public override string Serie { get { return string.Empty; } }
        public override string Md5 { get { return string.Empty; } }
        public override DateTime DataHoraEntradaSaida { get { return DateTime.MinValue; } }
        public override PessoaDto Pessoa { get { return new PessoaDtoNull(); } }
        public override CodigoDescricaoDto OrientacaoDanfe { get { return new CodigoDescricaoDto(); } }
        public override string IeSubstitutoTributario { get { return string.Empty; } }
        /// <summary>
        /// A new empty List&lt;string&gt; is created on each read, so any additions are not kept.
        /// </summary>
        public override IEnumerable<string> ListaCpfCnpjAutorizacaoObterXmlNfe { get { return new List<string>(); } }
        public override string Observacao { get { return string.Empty; } }
        public override string DadosAdicionais { get { return string.Empty; } }
        public override PessoaDto Transportadora { get { return new PessoaDtoNull(); } }
        public override VeiculoDto Veiculo { get { return new VeiculoDtoNull(); } }
        public override IEnumerable<VolumeDto> Volumes { get { return new List<VolumeDtoNull>(); } }
        public override CodigoDescricaoDto FinalidadeEmissaoNfe { get { return new CodigoDescricaoDto(); } }
        /// <summary>
        /// The list is typed with the base PagamentoRecebimentoDto rather than a Null subtype. It
        /// is empty either way, so callers see no difference.
        /// </summary>
        public override IEnumerable<PagamentoRecebimentoDto> PagamentosRecebimentos { get { return new List<PagamentoRecebimentoDto>(); } }
        public override CodigoDescricaoDto ModalidadeFrete { get { return new CodigoDescricaoDto(); } }
        public override IEnumerable<DocumentoFiscalReferenciadoDto> DocumentosFiscaisReferenciados { get { return new List<DocumentoFiscalReferenciadoDtoNull>(); } }
        /// <summary>
        /// This field gives MovimentacoesReferenciadas a value that persists between reads. It
        /// starts as an empty list of the base type.
        /// </summary>
        private IEnumerable<MovimentacaoReferenciadaDto> movimentacoesReferenciadas = new List<MovimentacaoReferenciadaDto>();
        /// <summary>
        /// The setter stores whatever it is given, including null. After an assignment, the empty
        /// default no longer applies to this instance.
        /// </summary>
        public override IEnumerable<MovimentacaoReferenciadaDto> MovimentacoesReferenciadas { get => movimentacoesReferenciadas; set => movimentacoesReferenciadas = value; }
        public override NaturezaOperacaoDto NaturezaOperacao { get { return new NaturezaOperacaoDtoNull(); } }
        public override bool OrigemMobile { get { return false; } }
        public override bool OrigemPedirMenu { get { return false; } }
        /// <summary>
        /// Id is an empty string and DataInclusao is MinValue. Code that checks for "not yet
        /// persisted" by an empty Id will classify this object that way.
        /// </summary>
        public override string Id { get { return string.Empty; } }
        public override DateTime DataInclusao { get { return DateTime.MinValue; } }
        /// <summary>
        /// TimeSpan.Zero is used as the neutral Versao value.
        /// </summary>
        public override TimeSpan Versao { get { return TimeSpan.Zero; } }
        public override bool Ativo { get { return false; } }
        public override CodigoDescricaoDto IndicadorPresencaComprador { get { return new CodigoDescricaoDto(); } }
        public override IEnumerable<ContaDto> Contas { get { return new List<ContaDtoNull>(); } }
        public override bool Saida { get { return false; } }
        public override bool SaidaConsumidorFinal { get { return false; } }
        /// <summary>
        /// This is the only fixed boolean in the class that returns true. Branches on
        /// CalculadoPeloSistema treat the null movimentação as system-calculated, not as manually
        /// entered.
        /// </summary>
        public override bool CalculadoPeloSistema { get { return true; } }
        public override CodigoDescricaoDto Atendimento { get { return new CodigoDescricaoDto(); } }
        public override CodigoDescricaoDto Prioridade { get { return new CodigoDescricaoDto(); } }
        public override DateTime DataHoraRecebimento { get { return DateTime.MinValue; } }
        public override DateTime DataHoraTermino { get { return DateTime.MinValue; } }
        public override DateTime DataHoraEntrega { get { return DateTime.MinValue; } }
        public override PessoaDto TecnicoResponsavel { get { return new PessoaDtoNull(); } }
        /// <summary>
        /// The field is initialised once per instance. Unlike the Null objects that the read-only
        /// getters build, FormaPagamento returns the same reference on every read until the setter
        /// replaces it.
        /// </summary>
        private FormaPagamentoDto formaPagamento = new FormaPagamentoDtoNull();
        public override FormaPagamentoDto FormaPagamento { get => formaPagamento; set => formaPagamento = value; }
        public override string ResumoFormaPagamentoEEspeciePagamentoToText { get { return string.Empty; } }
        /// <summary>
        /// Objetos starts as an empty List&lt;MovimentacaoObjetoDtoNull&gt;, exposed as the base
        /// enumerable type. Its setter replaces the whole sequence.
        /// </summary>
        private IEnumerable<MovimentacaoObjetoDto> objetos = new List<MovimentacaoObjetoDtoNull>();
        public override IEnumerable<MovimentacaoObjetoDto> Objetos { get => objetos; set => objetos = value; }

        /// <summary>
        /// The UFDtoNull is created once, when the instance is built, and is kept. UfSaidaPais,
        /// LocalEmbarque, LocalDespacho and ChaveAcesso all use private backing fields, so values
        /// written to them are held for the life of this instance.
        /// </summary>
        private UFDto ufSaidaPais = new Infrastructure.Crosscutting.Dto.Cadastros.UFs.UFDtoNull();
        public override UFDto UfSaidaPais { get => ufSaidaPais; set => ufSaidaPais = value; }
        private string localEmbarque = string.Empty;
        public override string LocalEmbarque { get => localEmbarque; set => localEmbarque = value; }
        private string localDespacho = string.Empty;
        public override string LocalDespacho { get => localDespacho; set => localDespacho = value; }
        /// <summary>
        /// ChaveAcesso defaults to an empty string, not null, and can be overwritten through its
        /// setter.
        /// </summary>
        private string chaveAcesso = string.Empty;
        public override string ChaveAcesso { get => chaveAcesso; set => chaveAcesso = value; }
        public override CodigoDescricaoDto IndicadorOperacao { get { return new CodigoDescricaoDto(); } }
        public override string ObservacaoDocumentoImportado { get { return string.Empty; } }
        public override string ObservacaoInteresseFisco { get { return string.Empty; } }
        public override string ObservacaoCalculo { get { return string.Empty; } }
        public override PessoaDto Convenio { get { return new PessoaDtoNull(); } }
        public override IEnumerable<HistoricoDto> Historicos { get { return new List<HistoricoDtoNull>(); } }
        public override IEnumerable<HistoricoDavDevolvidoDto> HistoricosDavDevolvido { get { return new List<HistoricoDavDevolvidoDtoNull>(); } }
        public override string TelefoneConsumidor { get { return string.Empty; } }
        public override string SubSerie { get { return string.Empty; } }
        public override PlanoContaDto PlanoContaPadrao { get { return new PlanoContaDtoNull(); } }
        public override CentroCustoDto CentroCustoPadrao { get { return new CentroCustoDtoNull(); } }
        /// <summary>
        /// Expression-bodied form of the same zero default that the other numeric references use.
        /// </summary>
        public override long MesaContaReferencia => 0;
        public override SituacaoEntregaDto SituacaoEntrega { get { return new SituacaoEntregaDto(); } }
        public override PessoaDto Entregador { get { return new PessoaDtoNull(); } }
        public override DateTime DataHoraAbertura { get { return DateTime.MinValue; } }
        public override DateTime DataHoraFechamento { get { return DateTime.MinValue; } }
        public override IEnumerable<ItemPagamentoDto> ItensPagamentos { get { return new List<ItemPagamentoDto>(); } }
        /// <summary>
        /// This auto-property has no initializer, so it starts at the decimal default of 0. It is
        /// settable, so it keeps any value assigned to it.
        /// </summary>
        public override decimal Troco { get; set; }
        /// <summary>
        /// The type is VENDA_LOJA rather than a neutral value. Filters or switches on Tipo will
        /// group the null object with store sales.
        /// </summary>
        public override TipoMovimentacao Tipo { get { return TipoMovimentacao.VENDA_LOJA; } }
        public override DateTime DataHoraPerdaSngpc { get { return DateTime.MinValue; } }
        public override string ToText { get { return string.Empty; } }
        /// <summary>
        /// Both counts over non-cancelled items are zero, which matches the empty Itens sequence.
        /// </summary>
        public override decimal QuantidadeDeItensNaoCancelados { get { return decimal.Zero; } }
        public override decimal SomaDasQuantidadesDosItensNaoCancelados { get { return decimal.Zero; } }
        /// <summary>
        /// Enumerable.Empty returns an empty sequence, seen here as
        /// IEnumerable&lt;UnidadeMedidaDto&gt;.
        /// </summary>
        public override IEnumerable<UnidadeMedidaDto> UnidadesMedida { get { return Enumerable.Empty<UnidadeMedidaDtoNull>(); } }
        public override bool ProdutosEfetivados { get { return false; } }
        public override bool ServicosEfetivados { get { return false; } }
        public override bool NotasEfetivadas { get { return false; } }
        public override bool PagamentosMesclados { get { return false; } }
        public override bool TemServicos { get { return false; } }
        public override bool TemBoleto { get { return false; } }
        /// <summary>
        /// DadosEntrega, DadosObra, DadosImovel and DadosEvento each return a new Null variant on
        /// every read, so edits to these objects are not kept.
        /// </summary>
        public override DadosEntregaDto DadosEntrega { get { return new DadosEntregaDtoNull(); } }
        public override DadosObraDto DadosObra { get { return new DadosObraDtoNull(); } }
        public override DadosImovelDto DadosImovel { get { return new DadosImovelDtoNull(); } }
        public override DadosEventoDto DadosEvento { get { return new DadosEventoDtoNull(); } }
        public override decimal TotalPesoBruto { get { return decimal.Zero; } }
        public override decimal TotalPesoLiquido { get { return decimal.Zero; } }
        /// <summary>
        /// MinValue here means that no SPED period is set.
        /// </summary>
        public override DateTime PeriodoApuracaoSpedFiscalNotaFiscalExtemporanea { get { return DateTime.MinValue; } }
        public override decimal ValorParaCalculoTroco { get { return decimal.Zero; } }
        public override string DescricaoTipoPagamentoDelivery { get { return string.Empty; } }
        public override bool IsVendaMobile { get { return false; } }
        public override string NumeroPedidoEcommerce { get { return string.Empty; } }
        public override string GestaoContratoReferencia { get { return string.Empty; } }
        /// <summary>
        /// PadraoNfse returns a specific pattern, Alfa_30, not a "none" value. Code choosing an
        /// NFS-e layout from this property will select that pattern for the null object.
        /// </summary>
        public override PadraoNfse PadraoNfse { get { return PadraoNfse.Alfa_30; } }
        public override bool PermiteMultiplosServicos { get { return false; } }
        public override IEnumerable<string> PagamentosMescladosReferencia { get { return Enumerable.Empty<string>(); } }
        public override string ResumoFormaPagamentoToText { get { return string.Empty; } }
        public override string ResumoEspeciePagamentoToText { get { return string.Empty; } }
        public override string ControleContingencia { get { return string.Empty; } }
        /// <summary>
        /// A new empty list of AutorizacaoDtoNull is created on each read. The fully qualified
        /// names are needed because the using directives do not import the Autorizacoes namespace.
        /// </summary>
        public override IEnumerable<MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes.AutorizacaoDto> Autorizacoes { get { return new List<MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes.AutorizacaoDtoNull>(); } }
        public override decimal TotalDeducoesServicosCalculado { get { return decimal.Zero; } }
        public override bool MovimentacaoItemFinanceiro { get { return false; } }
        public override bool VendaOrgaoGovernamental { get { return false; } }
        public override string ChaveAcessoDocumentoAnteriorGovernamental { get { return string.Empty; } }
        /// <summary>
        /// OrgaoGovernamental returns Sefaz, even though VendaOrgaoGovernamental above is false.
        /// </summary>
        public override OrgaoGovernamental OrgaoGovernamental { get { return OrgaoGovernamental.Sefaz; } }
        public override decimal PercentualReducaoAliquota { get { return decimal.Zero; } }
        /// <summary>
        /// NaoIdentificado is this enum's neutral value. The enums that follow use Nenhum in the
        /// same way.
        /// </summary>
        public override TipoOperacaoEnteGovernamental TipoOperacaoEnteGovernamental { get { return TipoOperacaoEnteGovernamental.NaoIdentificado; } }
        public override TipoNotaDebito TipoNotaDebito { get { return TipoNotaDebito.Nenhum; } }
        public override TipoNotaCredito TipoNotaCredito { get { return TipoNotaCredito.Nenhum; } }
        /// <summary>
        /// Local is returned rather than a Nenhum member. This is the one prestação enum in this
        /// group whose default is a concrete mode.
        /// </summary>
        public override TiposModoPrestacao TipoModoPrestacao { get { return TiposModoPrestacao.Local; } }
        public override TiposVinculoPrestacao TipoVinculoPrestacao { get { return TiposVinculoPrestacao.Nenhum; } }
        public override TiposFomentoPrestador TipoFomentoPrestador { get { return TiposFomentoPrestador.Nenhum; } }
        public override TiposFomentoTomador TipoFomentoTomador { get { return TiposFomentoTomador.Nenhum; } }
        public override TiposMovimentacaoBens TipoMovimentacaoBens { get { return TiposMovimentacaoBens.Nenhum; } }
        /// <summary>
        /// The enum is qualified through Infrastructure.Crosscutting.Enum here. The return type
        /// name TiposMdic resolves through the using directive for that namespace.
        /// </summary>
        public override TiposMdic TipoMdic { get { return Infrastructure.Crosscutting.Enum.TiposMdic.Nenhum; } }
    }
}
