/*
 * Collects the values for one fiscal document item through chained setter calls, then builds one
 * of twenty-four IItem implementations in Criar. Each setter stores its argument in a private
 * field and returns the same instance, so calls may come in any order and a later call replaces an
 * earlier value. Criar branches first on _calculadoPeloSistema and then on _movimentoEntrada. It
 * then branches on the item's runtime type and flags to pick a product, fuel, import, export,
 * consumer-receipt or service item, and hands that constructor the subset of fields it takes.
 * Criar neither validates nor resets the fields, so one instance keeps its state across calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    /// <summary>
    /// Unset fields reach the constructors as their defaults: null references, zero numbers, false
    /// flags, default(DateTime) and default(ObjectId). Every setter and Criar is virtual, so a
    /// subclass or test double can replace any single step of the chain without touching the rest.
    /// Reusing one instance for a second item carries every value from the first item into it
    /// unless that value is set again.
    /// </summary>
    public class ItemDocumentoFiscalFactory
    {
        /// <summary>
        /// A non-empty value sends an exit item down the fuel branch, both on the calculated path
        /// and on the typed path. It is passed to all four fuel exit constructors: Nfce, cupom
        /// fiscal, default and typed.
        /// </summary>
        private string _abastecimentoReferencia;
        /// <summary>
        /// Together with _tributacaoEcf, this reaches only the two calculated cupom-fiscal product
        /// constructors, for fuel and for ordinary products. The cupom-fiscal service item receives
        /// _indiceAliquotaEcf but neither of these two.
        /// </summary>
        private decimal _aliquotaEcf;
        /// <summary>
        /// Every one of the twenty-four constructors receives this sequence. The factory only
        /// stores the reference and never enumerates it, so a deferred query is not evaluated while
        /// the item is being chosen.
        /// </summary>
        private IEnumerable<Autorizacao> _autorizacoes;
        /// <summary>
        /// This is the top-level switch in Criar. When true, sixteen calculated constructors are
        /// possible. When false, which is the default if it is never set, one of eight typed
        /// constructors is used instead, and those are the only ones that also receive
        /// _totalLiquido and _totalBruto.
        /// </summary>
        private bool _calculadoPeloSistema;
        private bool _cancelado;
        private string _cnpjFabricante;
        private string _codigoBeneficioFiscalUf;
        private string _codigoEspecificadorSubstituicaoTributaria;
        /// <summary>
        /// Only the service constructors read this and _codigoIbgeMunicipioIncidencia, for entry
        /// and exit services alike. Left unset, both reach those constructors as 0.
        /// </summary>
        private int _codigoIbgeMunicipioOcorrencia;
        /// <summary>
        /// Passed only to service constructors, entry and exit, calculated and typed, along with
        /// the ISS data in _iss.
        /// </summary>
        private string _codigoTributacaoMunicipio;
        private IPISCOFINS _cofins;
        private ICondicaoEspecial _condicaoEspecial;
        /// <summary>
        /// Left unset, this is default(DateTime), the minimum value, and it is handed on unchanged
        /// to whichever item Criar builds. Criar never substitutes the current time.
        /// </summary>
        private DateTime _dataHora;
        /// <summary>
        /// The cupom-fiscal constructors and all eight typed constructors take neither decimal
        /// count. On those paths, SetarDecimaisQuantidade and SetarDecimaisPrecoUnitario have no
        /// effect on the built item.
        /// </summary>
        private int _decimaisPrecoUnitario;
        private int _decimaisQuantidade;
        /// <summary>
        /// Criar treats null and empty alike as "no declarations". Only a non-empty sequence
        /// selects the import constructors: ItemDocumentoFiscalEntradaProdutoImportacao on the
        /// calculated path and ItemDocumentoFiscalEntradaProdutoImportacaoDigitado on the typed
        /// path.
        /// </summary>
        private IEnumerable<DeclaracaoImportacao> _declaracoes;
        private decimal _descontoDigitado;
        private decimal _descontoProporcional;
        private PessoaHistorico _destinatario;
        /// <summary>
        /// Passed only to the two export constructors, calculated and typed. Whether those are
        /// reached depends on _naturezaOperacao, not on this collection being set, so an export
        /// item can receive null here.
        /// </summary>
        private IEnumerable<DetalheExportacao> _detalhesExportacao;
        private PessoaHistorico _empresa;
        private decimal _encerranteFinal;
        private decimal _encerranteInicial;
        /// <summary>
        /// Every product, fuel and import item takes this stock record. None of the service
        /// constructors do, so it is ignored whenever a service item is built.
        /// </summary>
        private Estoque _estoque;
        /// <summary>
        /// Reaches only entry product, fuel and import items, calculated and typed. On exits, the
        /// conversion in _fatorConversaoSaida is used instead, and only the default calculated
        /// product exit receives it.
        /// </summary>
        private FatorConversao _fatorConversao;
        private decimal _frete;
        /// <summary>
        /// Together with _cnpjFabricante, this goes to entry product, fuel and import items. On
        /// exits it goes to the Suframa, default fuel, export, default product and typed product
        /// and fuel items. The Nfce and cupom-fiscal exit variants do not receive it.
        /// </summary>
        private IndicadorEscalaRelevante _indicadorEscalaRelevante;
        /// <summary>
        /// Read by the three calculated cupom-fiscal constructors, for fuel, product and service.
        /// No other constructor takes it.
        /// </summary>
        private int _indiceAliquotaEcf;
        private IIPI _ipi;
        /// <summary>
        /// Wherever both flags matter, this is checked after _isNfce, so when both are true the
        /// Nfce item is built. Neither flag is consulted on the typed path.
        /// </summary>
        private bool _isCupomFiscal;
        private bool _isNfce;
        /// <summary>
        /// Consulted only for calculated exit services, after the Nfce and cupom-fiscal checks have
        /// both failed. Otherwise it has no effect.
        /// </summary>
        private bool _isNotaFiscalServico;
        private IISS _iss;
        private decimal _limiteDesconto;
        /// <summary>
        /// This is the second-level switch in both halves of Criar. When it is false, which is the
        /// default, every exit branch is tried.
        /// </summary>
        private bool _movimentoEntrada;
        /// <summary>
        /// Never passed to a constructor. Criar only reads its TipoBaseNaturezaOperacao to detect
        /// Exportacao, and a null value is treated as "not export" rather than raising an error.
        /// </summary>
        private INaturezaOperacao _naturezaOperacao;
        private NCMNBS _ncmNbs;
        private int _numeroBico;
        private int _numeroBomba;
        private string _numeroControleFichaConteudoImportacao;
        private string _numeroItemPedidoCompra;
        private string _numeroPedidoCompra;
        private string _numeroTanque;
        private string _observacao;
        private string _observacaoDigitada;
        private OperacaoFiscal _operacaoFiscal;
        private decimal _outrasDespesasDigitado;
        private decimal _outrasDespesasProporcional;
        /// <summary>
        /// The tax percentage given to every product, fuel and import item. In the Suframa branch
        /// it is only the fallback used when _percentualOriginal is null.
        /// </summary>
        private IPercentual _percentual;
        private decimal _pesoBruto;
        private decimal _pesoLiquido;
        private IPISCOFINS _pis;
        private decimal _precoUnitario;
        /// <summary>
        /// Its runtime type (ProdutoHistorico or GlpHistorico) and its Tipo drive most of the
        /// branches in Criar. The typed entry path reads Tipo before any type check, so this must
        /// be non-null whenever _movimentoEntrada is true and _calculadoPeloSistema is false.
        /// </summary>
        private ProdutoServicoHistorico _produtoServico;
        private ObjectId _produtoServicoEmpresaReferencia;
        /// <summary>
        /// Only the seven service constructors receive an explicit quantity. Product, fuel and
        /// import items are built without this value.
        /// </summary>
        private decimal _quantidade;
        private decimal _seguro;
        /// <summary>
        /// Consulted only on the calculated exit path for ProdutoHistorico items, before the fuel,
        /// Nfce, cupom-fiscal and export checks, so it takes precedence over all of them. The typed
        /// path never reads it.
        /// </summary>
        private bool _suframa;
        private TabelaPreco _tabelaPreco;
        /// <summary>
        /// Passed to the two entry fuel constructors only, calculated and typed.
        /// </summary>
        private IEnumerable<TanqueCombustivel> _tanquesCombustivel;
        /// <summary>
        /// Passed to exit services only, calculated and typed. Entry services do not take it, and
        /// product exits take _vendedor instead.
        /// </summary>
        private PessoaHistorico _tecnico;
        /// <summary>
        /// This and _totalLiquido reach all eight typed constructors and none of the calculated
        /// ones.
        /// </summary>
        private decimal _totalBruto;
        private decimal _totalLiquido;
        private Tributacao _tributacaoEcf;
        private decimal _valorAbastecimento;
        /// <summary>
        /// Along with the customs expense, import and IOF values below it, this is passed only to
        /// the two import entry constructors. Each of those is reached only when _declaracoes is
        /// non-empty.
        /// </summary>
        private decimal _valorBaseCalculoImportacao;
        private decimal _valorDespesaAduaneira;
        private decimal _valorImportacao;
        private decimal _valorIof;
        private PessoaHistorico _vendedor;
        /// <summary>
        /// Read only by the Suframa branch, which uses it instead of _percentual whenever it is
        /// non-null.
        /// </summary>
        private IPercentual _percentualOriginal;
        private bool _bloquearAlteracaoOperacaoFiscal;
        private bool _descontarValorIcmsDesonerado;
        /// <summary>
        /// Passed only to the calculated Nfce, cupom-fiscal and default product exits.
        /// </summary>
        private IEnumerable<ComponenteBase> _componentesRemovidos;
        /// <summary>
        /// Every exit constructor receives this reference and no entry constructor does.
        /// </summary>
        private ObjectId _departamentoReferencia;
        private int _codigoIbgeMunicipioIncidencia;
        /// <summary>
        /// Reaches the eight calculated product and fuel exit constructors and none of the typed
        /// ones.
        /// </summary>
        private string _idPromocaoScanntech;
        /// <summary>
        /// Passed only to the calculated Nfce and default product exits.
        /// </summary>
        private string _itemMesaContaReferencia;
        /// <summary>
        /// Service constructors only, entry and exit, calculated and typed.
        /// </summary>
        private string _descritivoConcatenado;
        /// <summary>
        /// Together with _percentualCreditoPresumido and _formulaCreditoPresumido, this reaches
        /// product and fuel exits only, both calculated and typed. No entry item and no service
        /// receives any of the three.
        /// </summary>
        private string _codigoBeneficioFiscalCreditoPresumido;
        private decimal _percentualCreditoPresumido;
        /// <summary>
        /// This and _valorPisCofinsIncidirTotal go only to entry product, fuel and import items,
        /// calculated and typed.
        /// </summary>
        private decimal _valorStIncidirCusto;
        private decimal _valorPisCofinsIncidirTotal;
        /// <summary>
        /// Only the default calculated product exit, ItemDocumentoFiscalSaidaProduto, receives this
        /// value.
        /// </summary>
        private FatorConversaoSaida _fatorConversaoSaida;
        private IPercentualReformaTributaria _percentualReformaTributaria;
        /// <summary>
        /// Used only by the Suframa branch, where it is preferred over _percentualReformaTributaria
        /// when non-null. Every other constructor takes _percentualReformaTributaria directly.
        /// </summary>
        private IPercentualReformaTributaria _percentualOriginalReformaTributaria;
        /// <summary>
        /// Together with _percentualReducaoAliquota, this reaches every exit constructor and no
        /// entry constructor.
        /// </summary>
        private bool _vendaOrgaoGovernamental;
        private decimal _percentualReducaoAliquota;
        /// <summary>
        /// Together with _numeroItemDfeReferenciado, this is passed to every product, fuel and
        /// import item in both directions and never to a service item.
        /// </summary>
        private string _chaveAcessoDfeReferenciado;
        private int _numeroItemDfeReferenciado;
        /// <summary>
        /// Passed to every constructor except the calculated Nfce and cupom-fiscal service items.
        /// </summary>
        private Segmentacao _segmentacao;
        /// <summary>
        /// Given to every product, fuel and import item, entry and exit. Service items never
        /// receive it.
        /// </summary>
        private FormulaDifal _formulaDifal;
        private FormulaCreditoPresumido _formulaCreditoPresumido;

        /// <summary>
        /// Like every setter in this class, this stores its argument in a field and returns this so
        /// that calls can be chained. No setter validates its input, and calling one twice keeps
        /// only the last value.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarValorPisCofinsIncidirTotal(decimal valorPisCofinsStIncidirTotal) { _valorPisCofinsIncidirTotal = valorPisCofinsStIncidirTotal; return this; }
        /// <summary>
        /// Has an effect only when Criar builds a service item, because only the service
        /// constructors take _quantidade.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarQuantidade(decimal quantidade) { _quantidade = quantidade; return this; }
        public virtual ItemDocumentoFiscalFactory SetarDecimaisQuantidade(int decimaisQuantidade) { _decimaisQuantidade = decimaisQuantidade; return this; }
        public virtual ItemDocumentoFiscalFactory SetarPrecoUnitario(decimal precoUnitario) { _precoUnitario = precoUnitario; return this; }
        /// <summary>
        /// The value is passed to the calculated entry items and to the calculated product and fuel
        /// exits other than the cupom-fiscal ones.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarDecimaisPrecoUnitario(int decimaisPrecoUnitario) { _decimaisPrecoUnitario = decimaisPrecoUnitario; return this; }
        public virtual ItemDocumentoFiscalFactory SetarDataHora(DateTime dataHora) { _dataHora = dataHora; return this; }
        public virtual ItemDocumentoFiscalFactory SetarProdutoServico(ProdutoServicoHistorico produtoServico) { _produtoServico = produtoServico; return this; }
        /// <summary>
        /// The boolean returned by ObjectId.TryParse is discarded. An unparsable string therefore
        /// does not raise an error; it still overwrites the field with whatever TryParse writes to
        /// its out argument on failure, replacing any earlier value.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarProdutoServicoEmpresaReferencia(string produtoServicoEmpresaReferencia) { ObjectId.TryParse(produtoServicoEmpresaReferencia, out _produtoServicoEmpresaReferencia); return this; }
        /// <summary>
        /// This overload stores the ObjectId as given, without parsing. It replaces anything set
        /// earlier through either overload.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarProdutoServicoEmpresaReferencia(ObjectId produtoServicoEmpresaReferencia) { _produtoServicoEmpresaReferencia = produtoServicoEmpresaReferencia; return this; }
        public virtual ItemDocumentoFiscalFactory SetarNCMNBS(NCMNBS nCMNBS) { _ncmNbs = nCMNBS; return this; }
        public virtual ItemDocumentoFiscalFactory SetarObservacao(string observacao) { _observacao = observacao; return this; }
        public virtual ItemDocumentoFiscalFactory SetarNumeroPedidoCompra(string numeroPedidoCompra) { _numeroPedidoCompra = numeroPedidoCompra; return this; }
        public virtual ItemDocumentoFiscalFactory SetarNumeroItemPedidoCompra(string numeroItemPedidoCompra) { _numeroItemPedidoCompra = numeroItemPedidoCompra; return this; }
        public virtual ItemDocumentoFiscalFactory SetarPis(IPISCOFINS pis) { _pis = pis; return this; }
        public virtual ItemDocumentoFiscalFactory SetarCofins(IPISCOFINS cofins) { _cofins = cofins; return this; }
        /// <summary>
        /// Combined with the next setter only in the Suframa exit, as _percentualOriginal ??
        /// _percentual. For example, calling only SetarPercentual(p) yields p there, and calling
        /// both setters yields the original value.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarPercentual(IPercentual percentual) { _percentual = percentual; return this; }
        public virtual ItemDocumentoFiscalFactory SetarPercentualOriginal(IPercentual percentual) { _percentualOriginal = percentual; return this; }
        /// <summary>
        /// IPI is handed only to product, fuel and import items. Service constructors receive no
        /// IPI, so setting it for a service item has no effect.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarIpi(IIPI ipi) { _ipi = ipi; return this; }
        public virtual ItemDocumentoFiscalFactory SetarFatorConversao(FatorConversao fatorConversao) { _fatorConversao = fatorConversao; return this; }

        public virtual ItemDocumentoFiscalFactory SetarValorBaseCalculoImportacao(decimal valorBaseCalculoImportacao) { _valorBaseCalculoImportacao = valorBaseCalculoImportacao; return this; }
        public virtual ItemDocumentoFiscalFactory SetarValorDespesaAduaneira(decimal valorDespesaAduaneira) { _valorDespesaAduaneira = valorDespesaAduaneira; return this; }
        public virtual ItemDocumentoFiscalFactory SetarValorImportacao(decimal valorImportacao) { _valorImportacao = valorImportacao; return this; }
        public virtual ItemDocumentoFiscalFactory SetarValorIof(decimal valorIof) { _valorIof = valorIof; return this; }

        public virtual ItemDocumentoFiscalFactory SetarDescontoDigitado(decimal descontoDigitado) { _descontoDigitado = descontoDigitado; return this; }
        public virtual ItemDocumentoFiscalFactory SetarDescontoProporcional(decimal descontoProporcional) { _descontoProporcional = descontoProporcional; return this; }
        public virtual ItemDocumentoFiscalFactory SetarOutrasDespesasProporcional(decimal outrasDespesas) { _outrasDespesasProporcional = outrasDespesas; return this; }
        public virtual ItemDocumentoFiscalFactory SetarOutrasDespesasDigitado(decimal outrasDespesas) { _outrasDespesasDigitado = outrasDespesas; return this; }

        /// <summary>
        /// Assigns rather than appends: each call replaces the whole previous set. Because of
        /// params, calling it with no arguments stores an empty array, which Criar treats the same
        /// as null, so the item does not become an import item.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory AdicionarDeclaracoes(params DeclaracaoImportacao[] declaracoes) { _declaracoes = declaracoes; return this; }
        public virtual ItemDocumentoFiscalFactory SetarNumeroControleFichaConteudoImportacao(string numeroControleFichaConteudoImportacao) { _numeroControleFichaConteudoImportacao = numeroControleFichaConteudoImportacao; return this; }

        public virtual ItemDocumentoFiscalFactory SetarEmpresa(PessoaHistorico empresa) { _empresa = empresa; return this; }
        public virtual ItemDocumentoFiscalFactory SetarDestinatario(PessoaHistorico destinatario) { _destinatario = destinatario; return this; }
        /// <summary>
        /// Decides which half of Criar runs. It should be set before Criar, because leaving it
        /// false always yields one of the typed item classes.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarCalculadoPeloSistema(bool calculadoPeloSistema) { _calculadoPeloSistema = calculadoPeloSistema; return this; }
        /// <summary>
        /// When left false, Criar builds an exit item. Entry items are only produced after this has
        /// been set to true.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarMovimentoEntrada(bool movimentoEntrada) { _movimentoEntrada = movimentoEntrada; return this; }

        /// <summary>
        /// The parameter is named total, but it fills _totalLiquido. Calculated items never read
        /// it.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarTotalLiquido(decimal total) { _totalLiquido = total; return this; }
        public virtual ItemDocumentoFiscalFactory SetarTotalBruto(decimal totalBruto) { _totalBruto = totalBruto; return this; }
        /// <summary>
        /// Freight and the insurance set next are passed to every constructor except the three
        /// cupom-fiscal ones.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarFrete(decimal frete) { _frete = frete; return this; }
        public virtual ItemDocumentoFiscalFactory SetarSeguro(decimal seguro) { _seguro = seguro; return this; }

        public virtual ItemDocumentoFiscalFactory SetarIss(IISS iss) { _iss = iss; return this; }
        public virtual ItemDocumentoFiscalFactory SetarCancelado(bool cancelado) { _cancelado = cancelado; return this; }
        /// <summary>
        /// Only matters on the calculated exit path for ProdutoHistorico items, where a true value
        /// takes precedence over the fuel, Nfce, cupom-fiscal and export checks.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarSuframa(bool suframa) { _suframa = suframa; return this; }
        public virtual ItemDocumentoFiscalFactory SetarVendedor(PessoaHistorico vendedor) { _vendedor = vendedor; return this; }
        public virtual ItemDocumentoFiscalFactory SetarTecnico(PessoaHistorico tecnico) { _tecnico = tecnico; return this; }

        /// <summary>
        /// The price table reaches exit constructors only, both product and service. Entry items do
        /// not receive it.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarTabelaPreco(TabelaPreco tabelaPreco) { _tabelaPreco = tabelaPreco; return this; }
        public virtual ItemDocumentoFiscalFactory SetarCodigoIbgeMunicipioOcorrencia(int codigoIbgeMunicipioOcorrencia) { _codigoIbgeMunicipioOcorrencia = codigoIbgeMunicipioOcorrencia; return this; }
        public virtual ItemDocumentoFiscalFactory SetarOperacaoFiscal(OperacaoFiscal operacaoFiscal) { _operacaoFiscal = operacaoFiscal; return this; }
        public virtual ItemDocumentoFiscalFactory SetarEstoque(Estoque estoque) { _estoque = estoque; return this; }
        public virtual ItemDocumentoFiscalFactory SetarObservacaoDigitada(string observacaoDigitada) { _observacaoDigitada = observacaoDigitada; return this; }

        public virtual ItemDocumentoFiscalFactory SetarAutorizacoes(IEnumerable<Autorizacao> autorizacoes) { _autorizacoes = autorizacoes; return this; }
        public virtual ItemDocumentoFiscalFactory SetarCodigoEspecificadorSubstituicaoTributaria(string codigoEspecificadorSubstituicaoTributaria) { _codigoEspecificadorSubstituicaoTributaria = codigoEspecificadorSubstituicaoTributaria; return this; }
        /// <summary>
        /// Every exit constructor receives this special condition except the three cupom-fiscal
        /// ones.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarCondicaoEspecial(ICondicaoEspecial condicaoEspecial) { _condicaoEspecial = condicaoEspecial; return this; }
        /// <summary>
        /// Passed to every exit constructor, including the cupom-fiscal ones, and to no entry
        /// constructor.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarLimiteDesconto(decimal limiteDesconto) { _limiteDesconto = limiteDesconto; return this; }

        /// <summary>
        /// Besides being passed along, this value selects the fuel branch on exit: any non-null,
        /// non-empty string qualifies, so a blank string of spaces would also count.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarAbastecimentoReferencia(string abastecimentoReferencia) { _abastecimentoReferencia = abastecimentoReferencia; return this; }
        /// <summary>
        /// Read only by the two entry fuel constructors. Exit fuel items are identified by the
        /// supply reference and get pump data instead.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarTanquesCombustivel(IEnumerable<TanqueCombustivel> tanquesCombustivel) { _tanquesCombustivel = tanquesCombustivel; return this; }
        public virtual ItemDocumentoFiscalFactory SetarNumeroBico(int numeroBico) { _numeroBico = numeroBico; return this; }
        public virtual ItemDocumentoFiscalFactory SetarNumeroBomba(int numeroBomba) { _numeroBomba = numeroBomba; return this; }
        public virtual ItemDocumentoFiscalFactory SetarNumeroTanque(string numeroTanque) { _numeroTanque = numeroTanque; return this; }
        public virtual ItemDocumentoFiscalFactory SetarEncerranteInicial(decimal encerranteInicial) { _encerranteInicial = encerranteInicial; return this; }
        public virtual ItemDocumentoFiscalFactory SetarEncerranteFinal(decimal encerranteFinal) { _encerranteFinal = encerranteFinal; return this; }
        /// <summary>
        /// This value, along with the nozzle, pump, tank and meter readings, is stored for the fuel
        /// exit items with Nfce, default and typed variants. The cupom-fiscal fuel item receives
        /// none of them.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarValorAbastecimetno(decimal valorAbastecimento) { _valorAbastecimento = valorAbastecimento; return this; }
        public virtual ItemDocumentoFiscalFactory SetarIsCupomFiscal(bool isCupomFiscal) { _isCupomFiscal = isCupomFiscal; return this; }
        /// <summary>
        /// When this and SetarIsCupomFiscal are both true, Criar picks the Nfce variant for both
        /// fuel and product exits, and for service exits as well.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarIsNfce(bool isNfce) { _isNfce = isNfce; return this; }
        /// <summary>
        /// Read only after both the Nfce and cupom-fiscal checks have failed for a calculated exit
        /// service. For products it is never consulted.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarIsNotaFiscalServico(bool isNotaFiscalServico) { _isNotaFiscalServico = isNotaFiscalServico; return this; }

        /// <summary>
        /// These three ECF values are passed only to the calculated cupom-fiscal constructors. The
        /// typed path never reads them.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarIndiceAliquotaEcf(int indiceAliquotaEcf) { _indiceAliquotaEcf = indiceAliquotaEcf; return this; }
        public virtual ItemDocumentoFiscalFactory SetarTributacaoEcf(Tributacao tributacaoEcf) { _tributacaoEcf = tributacaoEcf; return this; }
        public virtual ItemDocumentoFiscalFactory SetarAliquotaEcf(decimal aliquotaEcf) { _aliquotaEcf = aliquotaEcf; return this; }

        /// <summary>
        /// Criar checks this only for Exportacao: on the calculated path after the other exit
        /// checks, and on the typed path before all of them.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarNaturezaOperacao(INaturezaOperacao naturezaOperacao) { _naturezaOperacao = naturezaOperacao; return this; }
        public virtual ItemDocumentoFiscalFactory SetarDetalhesExportacao(IEnumerable<DetalheExportacao> detalhesExportacao) { _detalhesExportacao = detalhesExportacao; return this; }
        public virtual ItemDocumentoFiscalFactory SetarIndicadorEscalaRelevante(IndicadorEscalaRelevante indicadorEscalaRelevante) { _indicadorEscalaRelevante = indicadorEscalaRelevante; return this; }
        public virtual ItemDocumentoFiscalFactory SetarCnpjFabricante(string cnpjFabricante) { _cnpjFabricante = cnpjFabricante; return this; }
        public virtual ItemDocumentoFiscalFactory SetarCodigoBeneficioFiscalUf(string codigoBeneficioFiscalUf) { _codigoBeneficioFiscalUf = codigoBeneficioFiscalUf; return this; }

        public virtual ItemDocumentoFiscalFactory SetarPesoBruto(decimal pesoBruto) { _pesoBruto = pesoBruto; return this; }
        public virtual ItemDocumentoFiscalFactory SetarPesoLiquido(decimal pesoLiquido) { _pesoLiquido = pesoLiquido; return this; }

        /// <summary>
        /// Passed only to service constructors, entry and exit.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarCodigoTributacaoMunicipio(string codigoTributacaoMunicipio) { _codigoTributacaoMunicipio = codigoTributacaoMunicipio; return this; }
        public virtual ItemDocumentoFiscalFactory SetarBloquearAlteracaoOperacaoFiscal(bool bloquearAlteracaoOperacaoFiscal) { _bloquearAlteracaoOperacaoFiscal = bloquearAlteracaoOperacaoFiscal; return this; }
        public virtual ItemDocumentoFiscalFactory SetarDescontarValorIcmsDesonerado(bool descontarValorIcmsDesonerado) { _descontarValorIcmsDesonerado = descontarValorIcmsDesonerado; return this; }
        /// <summary>
        /// Stored for the calculated Nfce, cupom-fiscal and default product exits only.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarComponentesRemovidos(IEnumerable<ComponenteBase> componentesRemovidos) { _componentesRemovidos = componentesRemovidos; return this; }
        /// <summary>
        /// Unlike the string overload of SetarProdutoServicoEmpresaReferencia, parsing is delegated
        /// to HelperObjectId.TryParseReferencia, and whatever ObjectId that returns is stored.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarDepartamentoReferencia(string departamentoReferencia) { _departamentoReferencia = HelperObjectId.TryParseReferencia(departamentoReferencia); return this; }
        public virtual ItemDocumentoFiscalFactory SetarCodigoIbgeMunicipioIncidencia(int codigoIbgeMunicipioIncidencia) { _codigoIbgeMunicipioIncidencia = codigoIbgeMunicipioIncidencia; return this; }
        public virtual ItemDocumentoFiscalFactory SetarIdPromocaoScanntech(string idPromocaoScanntech) { _idPromocaoScanntech = idPromocaoScanntech; return this; }
        /// <summary>
        /// Only the calculated Nfce and default product exits receive this reference.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarItemMesaContaReferencia(string itemMesaContaReferencia) { _itemMesaContaReferencia = itemMesaContaReferencia; return this; }

        public virtual ItemDocumentoFiscalFactory SetarFormulaDifal(FormulaDifal formulaDifal) { _formulaDifal = formulaDifal; return this; }
        public virtual ItemDocumentoFiscalFactory SetarDescritivoConcatenado(string descritivoConcatenado) { _descritivoConcatenado = descritivoConcatenado; return this; }
        /// <summary>
        /// The credit code, percentage and formula set here and below are passed only to product
        /// and fuel exits.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarCodigoBeneficioFiscalCreditoPresumido(string codigoBeneficioFiscalCreditoPresumido) { _codigoBeneficioFiscalCreditoPresumido = codigoBeneficioFiscalCreditoPresumido; return this; }
        public virtual ItemDocumentoFiscalFactory SetarPercentualCreditoPresumido(decimal percentualCreditoPresumido) { _percentualCreditoPresumido = percentualCreditoPresumido; return this; }
        public virtual ItemDocumentoFiscalFactory SetarChaveAcessoDfeReferenciado(string chaveAcessoDfeReferenciado) { _chaveAcessoDfeReferenciado = chaveAcessoDfeReferenciado; return this; }
        public virtual ItemDocumentoFiscalFactory SetarNumeroItemDfeReferenciado(int numeroItemDfeReferenciado) { _numeroItemDfeReferenciado = numeroItemDfeReferenciado; return this; }
        public virtual ItemDocumentoFiscalFactory SetarFormulaCreditoPresumido(FormulaCreditoPresumido formulaCreditoPresumido) { _formulaCreditoPresumido = formulaCreditoPresumido; return this; }
        public virtual ItemDocumentoFiscalFactory SetarValorStIncidirCusto(decimal valorStIncidirCusto) { _valorStIncidirCusto = valorStIncidirCusto; return this; }

        /// <summary>
        /// The method name differs from the field it fills. The value reaches only
        /// ItemDocumentoFiscalSaidaProduto.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarFatorConversaoSaidaUtilizado(FatorConversaoSaida fatorConversaoSaida) { _fatorConversaoSaida = fatorConversaoSaida; return this; }
        /// <summary>
        /// This value reaches every one of the twenty-four constructors; in the Suframa branch it
        /// is only the fallback when the original value below is null.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarPercentualReformaTributaria(IPercentualReformaTributaria percentualReformaTributaria) { _percentualReformaTributaria = percentualReformaTributaria; return this; }
        /// <summary>
        /// Used only by the Suframa exit, through the null-coalescing expression there.
        /// </summary>
        public virtual ItemDocumentoFiscalFactory SetarPercentualOriginalReformaTributaria(IPercentualReformaTributaria percentualReformaTributaria) { _percentualOriginalReformaTributaria = percentualReformaTributaria; return this; }
        public virtual ItemDocumentoFiscalFactory SetarVendaOrgaoGovernamental(bool vendaOrgaoGovernamental) { _vendaOrgaoGovernamental = vendaOrgaoGovernamental; return this; }
        public virtual ItemDocumentoFiscalFactory SetarPercentualReducaoAliquota(decimal percentualReducaoAliquota) { _percentualReducaoAliquota = percentualReducaoAliquota; return this; }

        public virtual ItemDocumentoFiscalFactory SetarSegmentacao(Segmentacao segmentacao) { _segmentacao = segmentacao; return this; }

        /// <summary>
        /// Evaluates the checks in a fixed order and returns from the first one that matches, so
        /// every path constructs a new item and none returns null. For example, take a calculated
        /// exit with a ProdutoHistorico that is not GLP, _suframa false, an empty
        /// _abastecimentoReferencia, _isNfce false and _isCupomFiscal true: Criar yields
        /// ItemDocumentoFiscalSaidaProdutoCupomFiscal.
        /// </summary>
        public virtual IItem Criar()
        {
            // This calculated half can return sixteen classes. It is the only half that reads
            // _suframa, _isNfce, _isCupomFiscal and _isNotaFiscalServico.
            if (_calculadoPeloSistema)
            {
                // On this entry path, the order of checks is service, then fuel, then
                // declarations. A fuel product therefore becomes the fuel item even when
                // declarations are set, and only non-fuel products can become import items here.
                if (_movimentoEntrada)
                {
                    // Anything that is not a ProdutoHistorico is built as an entry service. That
                    // item receives _quantidade, ISS, municipality codes and the municipal tax
                    // code, but no stock, IPI, percentual or conversion factor.
                    if (!HelperObject.Is<ProdutoHistorico>(_produtoServico))
                    {
                        return new ItemDocumentoFiscalEntradaServico
                        (
                            _quantidade,
                            _decimaisQuantidade,
                            _precoUnitario,
                            _decimaisPrecoUnitario,
                            _descontoDigitado,
                            _descontoProporcional,
                            _outrasDespesasDigitado,
                            _outrasDespesasProporcional,
                            _frete,
                            _seguro,
                            _dataHora,
                            _observacao,
                            _produtoServico,
                            _produtoServicoEmpresaReferencia,
                            _ncmNbs,
                            _empresa,
                            _destinatario,
                            _cancelado,
                            _observacaoDigitada,
                            _pis,
                            _cofins,
                            _autorizacoes,
                            _iss,
                            _codigoIbgeMunicipioOcorrencia,
                            _codigoIbgeMunicipioIncidencia,
                            _operacaoFiscal,
                            _numeroPedidoCompra,
                            _numeroItemPedidoCompra,
                            _codigoTributacaoMunicipio,
                            _descritivoConcatenado,
                            _percentualReformaTributaria,
                            _segmentacao
                        );
                    }

                    // On entry, fuel is recognized by the product's Tipo or by a GLP history type.
                    // The supply reference used for exits plays no part here.
                    if (_produtoServico.Tipo == TipoProdutoServico.Combustivel || HelperObject.Is<GlpHistorico>(_produtoServico))
                    {
                        return new ItemDocumentoFiscalEntradaCombustivel
                        (
                            _tanquesCombustivel,
                            _estoque,
                            _decimaisQuantidade,
                            _precoUnitario,
                            _decimaisPrecoUnitario,
                            _descontoDigitado,
                            _descontoProporcional,
                            _outrasDespesasDigitado,
                            _outrasDespesasProporcional,
                            _frete,
                            _seguro,
                            _dataHora,
                            _observacao,
                            _produtoServico,
                            _produtoServicoEmpresaReferencia,
                            _ncmNbs,
                            _fatorConversao,
                            _empresa,
                            _destinatario,
                            _cancelado,
                            _observacaoDigitada,
                            _operacaoFiscal,
                            _percentual,
                            _ipi,
                            _pis,
                            _cofins,
                            _autorizacoes,
                            _codigoEspecificadorSubstituicaoTributaria,
                            _numeroPedidoCompra,
                            _numeroItemPedidoCompra,
                            _pesoBruto,
                            _pesoLiquido,
                            _indicadorEscalaRelevante,
                            _cnpjFabricante,
                            _codigoBeneficioFiscalUf,
                            _vendedor,
                            _bloquearAlteracaoOperacaoFiscal,
                            _descontarValorIcmsDesonerado,
                            _formulaDifal,
                            _numeroControleFichaConteudoImportacao,
                            _valorStIncidirCusto,
                            _percentualReformaTributaria,
                            _segmentacao,
                            _valorPisCofinsIncidirTotal,
                            _chaveAcessoDfeReferenciado,
                            _numeroItemDfeReferenciado
                        );
                    }

                    // Null and empty declarations are treated alike and lead to the plain entry
                    // product. For example, a product set with AdicionarDeclaracoes() and no
                    // arguments lands here, not in the import item.
                    if (HelperObject.IsNull(_declaracoes) || !_declaracoes.Any())
                    {
                        return new ItemDocumentoFiscalEntradaProduto
                        (
                            _estoque,
                            _decimaisQuantidade,
                            _precoUnitario,
                            _decimaisPrecoUnitario,
                            _descontoDigitado,
                            _descontoProporcional,
                            _outrasDespesasDigitado,
                            _outrasDespesasProporcional,
                            _frete,
                            _seguro,
                            _dataHora,
                            _observacao,
                            _produtoServico,
                            _produtoServicoEmpresaReferencia,
                            _ncmNbs,
                            _fatorConversao,
                            _empresa,
                            _destinatario,
                            _cancelado,
                            _observacaoDigitada,
                            _operacaoFiscal,
                            _percentual,
                            _ipi,
                            _pis,
                            _cofins,
                            _autorizacoes,
                            _codigoEspecificadorSubstituicaoTributaria,
                            _numeroPedidoCompra,
                            _numeroItemPedidoCompra,
                            _pesoBruto,
                            _pesoLiquido,
                            _indicadorEscalaRelevante,
                            _cnpjFabricante,
                            _codigoBeneficioFiscalUf,
                            _vendedor,
                            _bloquearAlteracaoOperacaoFiscal,
                            _descontarValorIcmsDesonerado,
                            _formulaDifal,
                            _numeroControleFichaConteudoImportacao,
                            _valorStIncidirCusto,
                            _percentualReformaTributaria,
                            _segmentacao,
                            _valorPisCofinsIncidirTotal,
                            _chaveAcessoDfeReferenciado,
                            _numeroItemDfeReferenciado
                        );
                    }

                    // Reached only for a non-fuel ProdutoHistorico with at least one declaration.
                    // It is the only calculated constructor that takes the import base, customs,
                    // import and IOF values.
                    return new ItemDocumentoFiscalEntradaProdutoImportacao
                    (
                        _estoque,
                        _decimaisQuantidade,
                        _precoUnitario,
                        _decimaisPrecoUnitario,
                        _descontoDigitado,
                        _descontoProporcional,
                        _outrasDespesasDigitado,
                        _outrasDespesasProporcional,
                        _frete,
                        _seguro,
                        _dataHora,
                        _observacao,
                        _produtoServico,
                        _produtoServicoEmpresaReferencia,
                        _ncmNbs,
                        _pis,
                        _cofins,
                        _percentual,
                        _ipi,
                        _fatorConversao,
                        _valorBaseCalculoImportacao,
                        _valorDespesaAduaneira,
                        _valorImportacao,
                        _valorIof,
                        _declaracoes,
                        _numeroControleFichaConteudoImportacao,
                        _empresa,
                        _destinatario,
                        _operacaoFiscal,
                        _observacaoDigitada,
                        _autorizacoes,
                        _codigoEspecificadorSubstituicaoTributaria,
                        _numeroPedidoCompra,
                        _numeroItemPedidoCompra,
                        _pesoBruto,
                        _pesoLiquido,
                        _indicadorEscalaRelevante,
                        _cnpjFabricante,
                        _codigoBeneficioFiscalUf,
                        _vendedor,
                        _bloquearAlteracaoOperacaoFiscal,
                        _descontarValorIcmsDesonerado,
                        _formulaDifal,
                        _valorStIncidirCusto,
                        _percentualReformaTributaria,
                        _segmentacao,
                        _valorPisCofinsIncidirTotal,
                        _chaveAcessoDfeReferenciado,
                        _numeroItemDfeReferenciado
                    );
                }

                // Calculated exits of ProdutoHistorico items are resolved inside this block. Any
                // other type falls through to the service checks that follow it.
                if (HelperObject.Is<ProdutoHistorico>(_produtoServico))
                {
                    // Suframa is checked before fuel, Nfce, cupom fiscal and export, so a Suframa
                    // GLP or Nfce sale is still built as this item. It is the only constructor
                    // that coalesces the original percentages over the current ones.
                    if (_suframa)
                    {
                        return new ItemDocumentoFiscalSaidaProdutoSuframa
                        (
                            _estoque,
                            _decimaisQuantidade,
                            _precoUnitario,
                            _decimaisPrecoUnitario,
                            _descontoDigitado,
                            _descontoProporcional,
                            _outrasDespesasDigitado,
                            _outrasDespesasProporcional,
                            _frete,
                            _seguro,
                            _dataHora,
                            _observacao,
                            _produtoServico,
                            _produtoServicoEmpresaReferencia,
                            _ncmNbs,
                            _empresa,
                            _destinatario,
                            _cancelado,
                            _observacaoDigitada,
                            _vendedor,
                            _tabelaPreco,
                            _operacaoFiscal,
                            _percentualOriginal ?? _percentual,
                            _ipi,
                            _pis,
                            _cofins,
                            _autorizacoes,
                            _codigoEspecificadorSubstituicaoTributaria,
                            _condicaoEspecial,
                            _limiteDesconto,
                            _numeroPedidoCompra,
                            _numeroItemPedidoCompra,
                            _pesoBruto,
                            _pesoLiquido,
                            _indicadorEscalaRelevante,
                            _cnpjFabricante,
                            _codigoBeneficioFiscalUf,
                            _bloquearAlteracaoOperacaoFiscal,
                            _descontarValorIcmsDesonerado,
                            _departamentoReferencia,
                            _idPromocaoScanntech,
                            _formulaDifal,
                            _codigoBeneficioFiscalCreditoPresumido,
                            _percentualCreditoPresumido,
                            _formulaCreditoPresumido,
                            _numeroControleFichaConteudoImportacao,
                            _percentualOriginalReformaTributaria ?? _percentualReformaTributaria,
                            _vendaOrgaoGovernamental,
                            _percentualReducaoAliquota,
                            _chaveAcessoDfeReferenciado,
                            _numeroItemDfeReferenciado,
                            _segmentacao
                        );
                    }

                    // On exit, fuel is recognized by a supply reference or a GLP type, not by
                    // Tipo. So a product whose Tipo is Combustivel but which has no supply
                    // reference is built as an ordinary product exit below.
                    if (!string.IsNullOrEmpty(_abastecimentoReferencia) || HelperObject.Is<GlpHistorico>(_produtoServico))
                    {
                        // A fuel item for Nfce receives the full pump, nozzle, tank and meter
                        // data, but not the relevance-scale indicator or the manufacturer CNPJ.
                        if (_isNfce)
                        {
                            return new ItemDocumentoFiscalSaidaCombustivelNfce
                            (
                                _abastecimentoReferencia,
                                _estoque,
                                _decimaisQuantidade,
                                _precoUnitario,
                                _decimaisPrecoUnitario,
                                _descontoDigitado,
                                _descontoProporcional,
                                _outrasDespesasDigitado,
                                _outrasDespesasProporcional,
                                _frete,
                                _seguro,
                                _dataHora,
                                _observacao,
                                _produtoServico,
                                _produtoServicoEmpresaReferencia,
                                _ncmNbs,
                                _empresa,
                                _destinatario,
                                _cancelado,
                                _observacaoDigitada,
                                _vendedor,
                                _tabelaPreco,
                                _operacaoFiscal,
                                _percentual,
                                _ipi,
                                _pis,
                                _cofins,
                                _autorizacoes,
                                _codigoEspecificadorSubstituicaoTributaria,
                                _condicaoEspecial,
                                _limiteDesconto,
                                _numeroBico,
                                _numeroBomba,
                                _numeroTanque,
                                _encerranteInicial,
                                _encerranteFinal,
                                _valorAbastecimento,
                                _numeroPedidoCompra,
                                _numeroItemPedidoCompra,
                                _pesoBruto,
                                _pesoLiquido,
                                _bloquearAlteracaoOperacaoFiscal,
                                _codigoBeneficioFiscalUf,
                                _descontarValorIcmsDesonerado,
                                _departamentoReferencia,
                                _idPromocaoScanntech,
                                _formulaDifal,
                                _codigoBeneficioFiscalCreditoPresumido,
                                _percentualCreditoPresumido,
                                _formulaCreditoPresumido,
                                _numeroControleFichaConteudoImportacao,
                                _percentualReformaTributaria,
                                _vendaOrgaoGovernamental,
                                _percentualReducaoAliquota,
                                _chaveAcessoDfeReferenciado,
                                _numeroItemDfeReferenciado,
                                _segmentacao
                            );
                        }

                        // The cupom-fiscal fuel item takes the ECF index, taxation and rate. It
                        // takes no decimals, freight, insurance, notes, special condition or pump
                        // readings.
                        if (_isCupomFiscal)
                        {
                            return new ItemDocumentoFiscalSaidaCombustivelCupomFiscal
                            (
                                _abastecimentoReferencia,
                                _estoque,
                                _precoUnitario,
                                _descontoDigitado,
                                _descontoProporcional,
                                _outrasDespesasDigitado,
                                _outrasDespesasProporcional,
                                _dataHora,
                                _produtoServico,
                                _produtoServicoEmpresaReferencia,
                                _ncmNbs,
                                _empresa,
                                _destinatario,
                                _cancelado,
                                _vendedor,
                                _operacaoFiscal,
                                _percentual,
                                _ipi,
                                _pis,
                                _cofins,
                                _autorizacoes,
                                _codigoEspecificadorSubstituicaoTributaria,
                                _limiteDesconto,
                                _indiceAliquotaEcf,
                                _tributacaoEcf,
                                _aliquotaEcf,
                                _numeroPedidoCompra,
                                _numeroItemPedidoCompra,
                                _pesoBruto,
                                _pesoLiquido,
                                _bloquearAlteracaoOperacaoFiscal,
                                _descontarValorIcmsDesonerado,
                                _departamentoReferencia,
                                _idPromocaoScanntech,
                                _tabelaPreco,
                                _formulaDifal,
                                _codigoBeneficioFiscalCreditoPresumido,
                                _percentualCreditoPresumido,
                                _formulaCreditoPresumido,
                                _numeroControleFichaConteudoImportacao,
                                _percentualReformaTributaria,
                                _vendaOrgaoGovernamental,
                                _percentualReducaoAliquota,
                                _chaveAcessoDfeReferenciado,
                                _numeroItemDfeReferenciado,
                                _segmentacao
                            );
                        }

                        // The default fuel exit, used when neither Nfce nor cupom fiscal applies.
                        // It adds the relevance-scale indicator and manufacturer CNPJ to what the
                        // Nfce variant takes.
                        return new ItemDocumentoFiscalSaidaCombustivel
                        (
                            _abastecimentoReferencia,
                            _estoque,
                            _decimaisQuantidade,
                            _precoUnitario,
                            _decimaisPrecoUnitario,
                            _descontoDigitado,
                            _descontoProporcional,
                            _outrasDespesasDigitado,
                            _outrasDespesasProporcional,
                            _frete,
                            _seguro,
                            _dataHora,
                            _observacao,
                            _produtoServico,
                            _produtoServicoEmpresaReferencia,
                            _ncmNbs,
                            _empresa,
                            _destinatario,
                            _cancelado,
                            _observacaoDigitada,
                            _vendedor,
                            _tabelaPreco,
                            _operacaoFiscal,
                            _percentual,
                            _ipi,
                            _pis,
                            _cofins,
                            _autorizacoes,
                            _codigoEspecificadorSubstituicaoTributaria,
                            _condicaoEspecial,
                            _limiteDesconto,
                            _numeroBico,
                            _numeroBomba,
                            _numeroTanque,
                            _encerranteInicial,
                            _encerranteFinal,
                            _valorAbastecimento,
                            _numeroPedidoCompra,
                            _numeroItemPedidoCompra,
                            _pesoBruto,
                            _pesoLiquido,
                            _indicadorEscalaRelevante,
                            _cnpjFabricante,
                            _codigoBeneficioFiscalUf,
                            _bloquearAlteracaoOperacaoFiscal,
                            _descontarValorIcmsDesonerado,
                            _departamentoReferencia,
                            _idPromocaoScanntech,
                            _formulaDifal,
                            _codigoBeneficioFiscalCreditoPresumido,
                            _percentualCreditoPresumido,
                            _formulaCreditoPresumido,
                            _numeroControleFichaConteudoImportacao,
                            _percentualReformaTributaria,
                            _vendaOrgaoGovernamental,
                            _percentualReducaoAliquota,
                            _chaveAcessoDfeReferenciado,
                            _numeroItemDfeReferenciado,
                            _segmentacao
                        );
                    }

                    // Besides the common exit data, the Nfce product takes the removed components
                    // and the table-account item reference.
                    if (_isNfce)
                    {
                        return new ItemDocumentoFiscalSaidaProdutoNfce
                        (
                            _estoque,
                            _decimaisQuantidade,
                            _precoUnitario,
                            _decimaisPrecoUnitario,
                            _descontoDigitado,
                            _descontoProporcional,
                            _outrasDespesasDigitado,
                            _outrasDespesasProporcional,
                            _frete,
                            _seguro,
                            _dataHora,
                            _observacao,
                            _produtoServico,
                            _produtoServicoEmpresaReferencia,
                            _ncmNbs,
                            _empresa,
                            _destinatario,
                            _cancelado,
                            _observacaoDigitada,
                            _vendedor,
                            _tabelaPreco,
                            _operacaoFiscal,
                            _percentual,
                            _ipi,
                            _pis,
                            _cofins,
                            _autorizacoes,
                            _codigoEspecificadorSubstituicaoTributaria,
                            _condicaoEspecial,
                            _limiteDesconto,
                            _numeroPedidoCompra,
                            _numeroItemPedidoCompra,
                            _pesoBruto,
                            _pesoLiquido,
                            _bloquearAlteracaoOperacaoFiscal,
                            _codigoBeneficioFiscalUf,
                            _descontarValorIcmsDesonerado,
                            _departamentoReferencia,
                            _idPromocaoScanntech,
                            _formulaDifal,
                            _codigoBeneficioFiscalCreditoPresumido,
                            _percentualCreditoPresumido,
                            _formulaCreditoPresumido,
                            _numeroControleFichaConteudoImportacao,
                            _percentualReformaTributaria,
                            _vendaOrgaoGovernamental,
                            _percentualReducaoAliquota,
                            _chaveAcessoDfeReferenciado,
                            _numeroItemDfeReferenciado,
                            _segmentacao,
                            _componentesRemovidos,
                            _itemMesaContaReferencia
                        );
                    }

                    // The cupom-fiscal product takes the ECF values and removed components, but no
                    // decimals, freight, insurance, notes or special condition.
                    if (_isCupomFiscal)
                    {
                        return new ItemDocumentoFiscalSaidaProdutoCupomFiscal
                        (
                            _estoque,
                            _precoUnitario,
                            _descontoDigitado,
                            _descontoProporcional,
                            _outrasDespesasDigitado,
                            _outrasDespesasProporcional,
                            _dataHora,
                            _produtoServico,
                            _produtoServicoEmpresaReferencia,
                            _ncmNbs,
                            _empresa,
                            _destinatario,
                            _cancelado,
                            _vendedor,
                            _operacaoFiscal,
                            _percentual,
                            _ipi,
                            _pis,
                            _cofins,
                            _autorizacoes,
                            _codigoEspecificadorSubstituicaoTributaria,
                            _limiteDesconto,
                            _indiceAliquotaEcf,
                            _tributacaoEcf,
                            _aliquotaEcf,
                            _numeroPedidoCompra,
                            _numeroItemPedidoCompra,
                            _pesoBruto,
                            _pesoLiquido,
                            _bloquearAlteracaoOperacaoFiscal,
                            _descontarValorIcmsDesonerado,
                            _departamentoReferencia,
                            _idPromocaoScanntech,
                            _tabelaPreco,
                            _formulaDifal,
                            _codigoBeneficioFiscalCreditoPresumido,
                            _percentualCreditoPresumido,
                            _formulaCreditoPresumido,
                            _numeroControleFichaConteudoImportacao,
                            _percentualReformaTributaria,
                            _vendaOrgaoGovernamental,
                            _percentualReducaoAliquota,
                            _chaveAcessoDfeReferenciado,
                            _numeroItemDfeReferenciado,
                            _segmentacao,
                            _componentesRemovidos
                        );
                    }

                    // Export is tested only after Suframa, fuel, Nfce and cupom fiscal, so an
                    // export that also has _isNfce set still builds the Nfce item on this
                    // calculated path.
                    if (_naturezaOperacao != null && _naturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.Exportacao)
                    {
                        return new ItemDocumentoFiscalSaidaProdutoExportacao
                        (
                            _detalhesExportacao,
                            _estoque,
                            _decimaisQuantidade,
                            _precoUnitario,
                            _decimaisPrecoUnitario,
                            _descontoDigitado,
                            _descontoProporcional,
                            _outrasDespesasDigitado,
                            _outrasDespesasProporcional,
                            _frete,
                            _seguro,
                            _dataHora,
                            _observacao,
                            _produtoServico,
                            _produtoServicoEmpresaReferencia,
                            _ncmNbs,
                            _empresa,
                            _destinatario,
                            _cancelado,
                            _observacaoDigitada,
                            _vendedor,
                            _tabelaPreco,
                            _operacaoFiscal,
                            _percentual,
                            _ipi,
                            _pis,
                            _cofins,
                            _autorizacoes,
                            _codigoEspecificadorSubstituicaoTributaria,
                            _condicaoEspecial,
                            _limiteDesconto,
                            _numeroPedidoCompra,
                            _numeroItemPedidoCompra,
                            _pesoBruto,
                            _pesoLiquido,
                            _indicadorEscalaRelevante,
                            _cnpjFabricante,
                            _codigoBeneficioFiscalUf,
                            _bloquearAlteracaoOperacaoFiscal,
                            _descontarValorIcmsDesonerado,
                            _departamentoReferencia,
                            _idPromocaoScanntech,
                            _formulaDifal,
                            _codigoBeneficioFiscalCreditoPresumido,
                            _percentualCreditoPresumido,
                            _formulaCreditoPresumido,
                            _numeroControleFichaConteudoImportacao,
                            _percentualReformaTributaria,
                            _vendaOrgaoGovernamental,
                            _percentualReducaoAliquota,
                            _chaveAcessoDfeReferenciado,
                            _numeroItemDfeReferenciado,
                            _segmentacao
                        );
                    }

                    // This fallback for calculated product exits is the only constructor that
                    // receives _fatorConversaoSaida.
                    return new ItemDocumentoFiscalSaidaProduto
                    (
                        _estoque,
                        _decimaisQuantidade,
                        _precoUnitario,
                        _decimaisPrecoUnitario,
                        _descontoDigitado,
                        _descontoProporcional,
                        _outrasDespesasDigitado,
                        _outrasDespesasProporcional,
                        _frete,
                        _seguro,
                        _dataHora,
                        _observacao,
                        _produtoServico,
                        _produtoServicoEmpresaReferencia,
                        _ncmNbs,
                        _empresa,
                        _destinatario,
                        _cancelado,
                        _observacaoDigitada,
                        _vendedor,
                        _tabelaPreco,
                        _operacaoFiscal,
                        _percentual,
                        _ipi,
                        _pis,
                        _cofins,
                        _autorizacoes,
                        _codigoEspecificadorSubstituicaoTributaria,
                        _condicaoEspecial,
                        _limiteDesconto,
                        _numeroPedidoCompra,
                        _numeroItemPedidoCompra,
                        _pesoBruto,
                        _pesoLiquido,
                        _indicadorEscalaRelevante,
                        _cnpjFabricante,
                        _codigoBeneficioFiscalUf,
                        _bloquearAlteracaoOperacaoFiscal,
                        _descontarValorIcmsDesonerado,
                        _departamentoReferencia,
                        _idPromocaoScanntech,
                        _formulaDifal,
                        _codigoBeneficioFiscalCreditoPresumido,
                        _percentualCreditoPresumido,
                        _formulaCreditoPresumido,
                        _numeroControleFichaConteudoImportacao,
                        _percentualReformaTributaria,
                        _vendaOrgaoGovernamental,
                        _percentualReducaoAliquota,
                        _chaveAcessoDfeReferenciado,
                        _numeroItemDfeReferenciado,
                        _segmentacao,
                        _componentesRemovidos,
                        _itemMesaContaReferencia,
                        _fatorConversaoSaida
                    );
                }

                // From here on, the item is a calculated exit service. The final argument is a
                // literal true rather than a field, so no setter controls it.
                if (_isNfce)
                {
                    return new ItemDocumentoFiscalSaidaServicoNfce
                    (
                        _quantidade,
                        _decimaisQuantidade,
                        _precoUnitario,
                        _decimaisQuantidade,
                        _descontoDigitado,
                        _descontoProporcional,
                        _outrasDespesasDigitado,
                        _outrasDespesasProporcional,
                        _frete,
                        _seguro,
                        _dataHora,
                        _observacao,
                        _produtoServico,
                        _produtoServicoEmpresaReferencia,
                        _ncmNbs,
                        _empresa,
                        _destinatario,
                        _cancelado,
                        _observacaoDigitada,
                        _tecnico,
                        _tabelaPreco,
                        _codigoIbgeMunicipioOcorrencia,
                        _codigoIbgeMunicipioIncidencia,
                        _operacaoFiscal,
                        _iss,
                        _pis,
                        _cofins,
                        _autorizacoes,
                        _condicaoEspecial,
                        _limiteDesconto,
                        _numeroPedidoCompra,
                        _numeroItemPedidoCompra,
                        _codigoTributacaoMunicipio,
                        _departamentoReferencia,
                        _descritivoConcatenado,
                        _percentualReformaTributaria,
                        _vendaOrgaoGovernamental,
                        _percentualReducaoAliquota,
                        true
                    );
                }

                // The service cupom-fiscal item receives only the typed discount and other
                // expenses, not the proportional ones. It also gets a literal true between the
                // discount limit and the ECF index.
                if (_isCupomFiscal)
                {
                    return new ItemDocumentoFiscalSaidaServicoCupomFiscal
                    (
                        _quantidade,
                        _precoUnitario,
                        _descontoDigitado,
                        _outrasDespesasDigitado,
                        _dataHora,
                        _produtoServico,
                        _produtoServicoEmpresaReferencia,
                        _ncmNbs,
                        _empresa,
                        _destinatario,
                        _cancelado,
                        _tecnico,
                        _codigoIbgeMunicipioOcorrencia,
                        _codigoIbgeMunicipioIncidencia,
                        _operacaoFiscal,
                        _iss,
                        _pis,
                        _cofins,
                        _autorizacoes,
                        _limiteDesconto,
                        true,
                        _indiceAliquotaEcf,
                        _numeroPedidoCompra,
                        _numeroItemPedidoCompra,
                        _codigoTributacaoMunicipio,
                        _departamentoReferencia,
                        _tabelaPreco,
                        _descritivoConcatenado,
                        _percentualReformaTributaria,
                        _vendaOrgaoGovernamental,
                        _percentualReducaoAliquota
                    );
                }

                // Reached only when the item is not for Nfce or cupom fiscal and the
                // service-invoice flag is set. It takes the same values as the default service
                // exit below, including the trailing literal true.
                if (_isNotaFiscalServico)
                {
                    return new ItemNotaFiscalServico
                    (
                        _quantidade,
                        _decimaisQuantidade,
                        _precoUnitario,
                        _decimaisQuantidade,
                        _descontoDigitado,
                        _descontoProporcional,
                        _outrasDespesasDigitado,
                        _outrasDespesasProporcional,
                        _frete,
                        _seguro,
                        _dataHora,
                        _observacao,
                        _produtoServico,
                        _produtoServicoEmpresaReferencia,
                        _ncmNbs,
                        _empresa,
                        _destinatario,
                        _cancelado,
                        _observacaoDigitada,
                        _tecnico,
                        _tabelaPreco,
                        _codigoIbgeMunicipioOcorrencia,
                        _codigoIbgeMunicipioIncidencia,
                        _operacaoFiscal,
                        _iss,
                        _pis,
                        _cofins,
                        _autorizacoes,
                        _condicaoEspecial,
                        _limiteDesconto,
                        _numeroPedidoCompra,
                        _numeroItemPedidoCompra,
                        _codigoTributacaoMunicipio,
                        _departamentoReferencia,
                        _descritivoConcatenado,
                        _percentualReformaTributaria,
                        _vendaOrgaoGovernamental,
                        _percentualReducaoAliquota,
                        _segmentacao,
                        true
                    );
                }

                // This is the default for calculated exit services, used when no document-type
                // flag applies.
                return new ItemDocumentoFiscalSaidaServico
                (
                    _quantidade,
                    _decimaisQuantidade,
                    _precoUnitario,
                    _decimaisQuantidade,
                    _descontoDigitado,
                    _descontoProporcional,
                    _outrasDespesasDigitado,
                    _outrasDespesasProporcional,
                    _frete,
                    _seguro,
                    _dataHora,
                    _observacao,
                    _produtoServico,
                    _produtoServicoEmpresaReferencia,
                    _ncmNbs,
                    _empresa,
                    _destinatario,
                    _cancelado,
                    _observacaoDigitada,
                    _tecnico,
                    _tabelaPreco,
                    _codigoIbgeMunicipioOcorrencia,
                    _codigoIbgeMunicipioIncidencia,
                    _operacaoFiscal,
                    _iss,
                    _pis,
                    _cofins,
                    _autorizacoes,
                    _condicaoEspecial,
                    _limiteDesconto,
                    _numeroPedidoCompra,
                    _numeroItemPedidoCompra,
                    _codigoTributacaoMunicipio,
                    _departamentoReferencia,
                    _descritivoConcatenado,
                    _percentualReformaTributaria,
                    _vendaOrgaoGovernamental,
                    _percentualReducaoAliquota,
                    _segmentacao,
                    true
                );
            }

            // The typed entry path reads _produtoServico.Tipo before any type test, so a null
            // product or service throws here. Its order is fuel, then declarations, then product,
            // then service.
            if (_movimentoEntrada)
            {
                // Typed fuel entries receive the tank list and the typed totals, but no decimal
                // counts.
                if (_produtoServico.Tipo == TipoProdutoServico.Combustivel || HelperObject.Is<GlpHistorico>(_produtoServico))
                {
                    return new ItemDocumentoFiscalEntradaDigitadoCombustivel
                    (
                        _tanquesCombustivel,
                        _estoque,
                        _precoUnitario,
                        _descontoDigitado,
                        _descontoProporcional,
                        _outrasDespesasDigitado,
                        _outrasDespesasProporcional,
                        _dataHora,
                        _observacao,
                        _produtoServico,
                        _produtoServicoEmpresaReferencia,
                        _ncmNbs,
                        _pis,
                        _cofins,
                        _percentual,
                        _ipi,
                        _fatorConversao,
                        _frete,
                        _seguro,
                        _totalLiquido,
                        _totalBruto,
                        _cancelado,
                        _operacaoFiscal,
                        _observacaoDigitada,
                        _autorizacoes,
                        _codigoEspecificadorSubstituicaoTributaria,
                        _numeroPedidoCompra,
                        _numeroItemPedidoCompra,
                        _pesoBruto,
                        _pesoLiquido,
                        _indicadorEscalaRelevante,
                        _cnpjFabricante,
                        _codigoBeneficioFiscalUf,
                        _bloquearAlteracaoOperacaoFiscal,
                        _empresa,
                        _destinatario,
                        _descontarValorIcmsDesonerado,
                        _formulaDifal,
                        _vendedor,
                        _numeroControleFichaConteudoImportacao,
                        _valorStIncidirCusto,
                        _percentualReformaTributaria,
                        _segmentacao,
                        _valorPisCofinsIncidirTotal,
                        _chaveAcessoDfeReferenciado,
                        _numeroItemDfeReferenciado
                    );
                }

                // Declarations are checked before the product type on the typed path. So a typed
                // entry service with non-empty declarations becomes this import item, unlike on
                // the calculated path, where services are decided first.
                if (!HelperObject.IsNull(_declaracoes) && _declaracoes.Any())
                {
                    return new ItemDocumentoFiscalEntradaProdutoImportacaoDigitado
                    (
                        _estoque,
                        _precoUnitario,
                        _descontoDigitado,
                        _descontoProporcional,
                        _outrasDespesasDigitado,
                        _outrasDespesasProporcional,
                        _dataHora,
                        _observacao,
                        _produtoServico,
                        _produtoServicoEmpresaReferencia,
                        _ncmNbs,
                        _pis,
                        _cofins,
                        _percentual,
                        _ipi,
                        _fatorConversao,
                        _frete,
                        _seguro,
                        _totalLiquido,
                        _totalBruto,
                        _cancelado,
                        _operacaoFiscal,
                        _observacaoDigitada,
                        _autorizacoes,
                        _codigoEspecificadorSubstituicaoTributaria,
                        _numeroPedidoCompra,
                        _numeroItemPedidoCompra,
                        _pesoBruto,
                        _pesoLiquido,
                        _indicadorEscalaRelevante,
                        _cnpjFabricante,
                        _codigoBeneficioFiscalUf,
                        _bloquearAlteracaoOperacaoFiscal,
                        _empresa,
                        _destinatario,
                        _valorBaseCalculoImportacao,
                        _valorDespesaAduaneira,
                        _valorImportacao,
                        _valorIof,
                        _declaracoes,
                        _numeroControleFichaConteudoImportacao,
                        _descontarValorIcmsDesonerado,
                        _formulaDifal,
                        _vendedor,
                        _valorStIncidirCusto,
                        _percentualReformaTributaria,
                        _segmentacao,
                        _valorPisCofinsIncidirTotal,
                        _chaveAcessoDfeReferenciado,
                        _numeroItemDfeReferenciado
                    );
                }

                // Reached by a non-fuel ProdutoHistorico without declarations.
                if (HelperObject.Is<ProdutoHistorico>(_produtoServico))
                {
                    return new ItemDocumentoFiscalEntradaProdutoDigitado
                    (
                        _estoque,
                        _precoUnitario,
                        _descontoDigitado,
                        _descontoProporcional,
                        _outrasDespesasDigitado,
                        _outrasDespesasProporcional,
                        _dataHora,
                        _observacao,
                        _produtoServico,
                        _produtoServicoEmpresaReferencia,
                        _ncmNbs,
                        _pis,
                        _cofins,
                        _percentual,
                        _ipi,
                        _fatorConversao,
                        _frete,
                        _seguro,
                        _totalLiquido,
                        _totalBruto,
                        _cancelado,
                        _operacaoFiscal,
                        _observacaoDigitada,
                        _autorizacoes,
                        _codigoEspecificadorSubstituicaoTributaria,
                        _numeroPedidoCompra,
                        _numeroItemPedidoCompra,
                        _pesoBruto,
                        _pesoLiquido,
                        _indicadorEscalaRelevante,
                        _cnpjFabricante,
                        _codigoBeneficioFiscalUf,
                        _bloquearAlteracaoOperacaoFiscal,
                        _empresa,
                        _destinatario,
                        _descontarValorIcmsDesonerado,
                        _formulaDifal,
                        _vendedor,
                        _numeroControleFichaConteudoImportacao,
                        _valorStIncidirCusto,
                        _percentualReformaTributaria,
                        _segmentacao,
                        _valorPisCofinsIncidirTotal,
                        _chaveAcessoDfeReferenciado,
                        _numeroItemDfeReferenciado
                    );
                }

                // Any other typed entry ends here as a service, taking _quantidade, ISS,
                // municipality codes and the typed totals.
                return new ItemDocumentoFiscalEntradaServicoDigitado
                (
                    _quantidade,
                    _precoUnitario,
                    _descontoDigitado,
                    _descontoProporcional,
                    _outrasDespesasDigitado,
                    _outrasDespesasProporcional,
                    _dataHora,
                    _observacao,
                    _produtoServico,
                    _produtoServicoEmpresaReferencia,
                    _ncmNbs,
                    _pis,
                    _cofins,
                    _frete,
                    _seguro,
                    _totalLiquido,
                    _totalBruto,
                    _cancelado,
                    _codigoIbgeMunicipioOcorrencia,
                    _codigoIbgeMunicipioIncidencia,
                    _iss,
                    _operacaoFiscal,
                    _observacaoDigitada,
                    _autorizacoes,
                    _numeroPedidoCompra,
                    _numeroItemPedidoCompra,
                    _codigoTributacaoMunicipio,
                    _empresa,
                    _destinatario,
                    _descritivoConcatenado,
                    _percentualReformaTributaria,
                    _segmentacao
                );
            }

            // On the typed exit path, export is checked first and does not depend on the product
            // type. So a fuel or service exit whose nature of operation is Exportacao also becomes
            // this item.
            if (_naturezaOperacao != null && _naturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.Exportacao)
            {
                return new ItemDocumentoFiscalSaidaProdutoExportacaoDigitado
                (
                    _detalhesExportacao,
                    _estoque,
                    _precoUnitario,
                    _descontoDigitado,
                    _descontoProporcional,
                    _outrasDespesasDigitado,
                    _outrasDespesasProporcional,
                    _dataHora,
                    _observacao,
                    _produtoServico,
                    _produtoServicoEmpresaReferencia,
                    _ncmNbs,
                    _pis,
                    _cofins,
                    _percentual,
                    _ipi,
                    _frete,
                    _seguro,
                    _observacaoDigitada,
                    _totalLiquido,
                    _totalBruto,
                    _cancelado,
                    _vendedor,
                    _tabelaPreco,
                    _operacaoFiscal,
                    _autorizacoes,
                    _codigoEspecificadorSubstituicaoTributaria,
                    _condicaoEspecial,
                    _limiteDesconto,
                    _numeroPedidoCompra,
                    _numeroItemPedidoCompra,
                    _pesoBruto,
                    _pesoLiquido,
                    _indicadorEscalaRelevante,
                    _cnpjFabricante,
                    _codigoBeneficioFiscalUf,
                    _bloquearAlteracaoOperacaoFiscal,
                    _empresa,
                    _destinatario,
                    _descontarValorIcmsDesonerado,
                    _departamentoReferencia,
                    _formulaDifal,
                    _codigoBeneficioFiscalCreditoPresumido,
                    _percentualCreditoPresumido,
                    _formulaCreditoPresumido,
                    _numeroControleFichaConteudoImportacao,
                    _percentualReformaTributaria,
                    _vendaOrgaoGovernamental,
                    _percentualReducaoAliquota,
                    _chaveAcessoDfeReferenciado,
                    _numeroItemDfeReferenciado,
                    _segmentacao
                );
            }

            // Typed fuel exits have no Nfce or cupom-fiscal variants. The document-type flags and
            // _suframa are ignored on this whole typed path.
            if (!string.IsNullOrEmpty(_abastecimentoReferencia) || HelperObject.Is<GlpHistorico>(_produtoServico))
            {
                return new ItemDocumentoFiscalSaidaCombustivelDigitado
                (
                    _abastecimentoReferencia,
                    _numeroBico,
                    _numeroBomba,
                    _numeroTanque,
                    _encerranteInicial,
                    _encerranteFinal,
                    _valorAbastecimento,
                    _estoque,
                    _precoUnitario,
                    _descontoDigitado,
                    _descontoProporcional,
                    _outrasDespesasDigitado,
                    _outrasDespesasProporcional,
                    _dataHora,
                    _observacao,
                    _produtoServico,
                    _produtoServicoEmpresaReferencia,
                    _ncmNbs,
                    _pis,
                    _cofins,
                    _percentual,
                    _ipi,
                    _frete,
                    _seguro,
                    _observacaoDigitada,
                    _totalLiquido,
                    _totalBruto,
                    _cancelado,
                    _vendedor,
                    _tabelaPreco,
                    _operacaoFiscal,
                    _autorizacoes,
                    _codigoEspecificadorSubstituicaoTributaria,
                    _condicaoEspecial,
                    _limiteDesconto,
                    _numeroPedidoCompra,
                    _numeroItemPedidoCompra,
                    _pesoBruto,
                    _pesoLiquido,
                    _indicadorEscalaRelevante,
                    _cnpjFabricante,
                    _codigoBeneficioFiscalUf,
                    _bloquearAlteracaoOperacaoFiscal,
                    _empresa,
                    _destinatario,
                    _descontarValorIcmsDesonerado,
                    _departamentoReferencia,
                    _formulaDifal,
                    _codigoBeneficioFiscalCreditoPresumido,
                    _percentualCreditoPresumido,
                    _formulaCreditoPresumido,
                    _numeroControleFichaConteudoImportacao,
                    _percentualReformaTributaria,
                    _vendaOrgaoGovernamental,
                    _percentualReducaoAliquota,
                    _chaveAcessoDfeReferenciado,
                    _numeroItemDfeReferenciado,
                    _segmentacao
                );
            }

            // A typed exit of a ProdutoHistorico that is not fuel and not an export item.
            if (HelperObject.Is<ProdutoHistorico>(_produtoServico))
            {
                return new ItemDocumentoFiscalSaidaProdutoDigitado
                (
                    _estoque,
                    _precoUnitario,
                    _descontoDigitado,
                    _descontoProporcional,
                    _outrasDespesasDigitado,
                    _outrasDespesasProporcional,
                    _dataHora,
                    _observacao,
                    _produtoServico,
                    _produtoServicoEmpresaReferencia,
                    _ncmNbs,
                    _pis,
                    _cofins,
                    _percentual,
                    _ipi,
                    _frete,
                    _seguro,
                    _observacaoDigitada,
                    _totalLiquido,
                    _totalBruto,
                    _cancelado,
                    _vendedor,
                    _tabelaPreco,
                    _operacaoFiscal,
                    _autorizacoes,
                    _codigoEspecificadorSubstituicaoTributaria,
                    _condicaoEspecial,
                    _limiteDesconto,
                    _numeroPedidoCompra,
                    _numeroItemPedidoCompra,
                    _pesoBruto,
                    _pesoLiquido,
                    _indicadorEscalaRelevante,
                    _cnpjFabricante,
                    _codigoBeneficioFiscalUf,
                    _bloquearAlteracaoOperacaoFiscal,
                    _empresa,
                    _destinatario,
                    _descontarValorIcmsDesonerado,
                    _departamentoReferencia,
                    _formulaDifal,
                    _codigoBeneficioFiscalCreditoPresumido,
                    _percentualCreditoPresumido,
                    _formulaCreditoPresumido,
                    _numeroControleFichaConteudoImportacao,
                    _percentualReformaTributaria,
                    _vendaOrgaoGovernamental,
                    _percentualReducaoAliquota,
                    _chaveAcessoDfeReferenciado,
                    _numeroItemDfeReferenciado,
                    _segmentacao
                );
            }

            // Any remaining typed exit, which is anything that is not a ProdutoHistorico, becomes
            // a typed service with _tecnico, ISS data and a trailing literal true.
            return new ItemDocumentoFiscalSaidaServicoDigitado
            (
                _quantidade,
                _precoUnitario,
                _descontoDigitado,
                _descontoProporcional,
                _outrasDespesasDigitado,
                _outrasDespesasProporcional,
                _dataHora,
                _observacao,
                _produtoServico,
                _produtoServicoEmpresaReferencia,
                _ncmNbs,
                _pis,
                _cofins,
                _frete,
                _seguro,
                _totalLiquido,
                _totalBruto,
                _iss,
                _observacaoDigitada,
                _cancelado,
                _tecnico,
                _tabelaPreco,
                _codigoIbgeMunicipioOcorrencia,
                _codigoIbgeMunicipioIncidencia,
                _operacaoFiscal,
                _autorizacoes,
                _condicaoEspecial,
                _limiteDesconto,
                _numeroPedidoCompra,
                _numeroItemPedidoCompra,
                _codigoTributacaoMunicipio,
                _empresa,
                _destinatario,
                _departamentoReferencia,
                _descritivoConcatenado,
                _percentualReformaTributaria,
                _vendaOrgaoGovernamental,
                _percentualReducaoAliquota,
                _segmentacao,
                true
            );
        }
    }
}
