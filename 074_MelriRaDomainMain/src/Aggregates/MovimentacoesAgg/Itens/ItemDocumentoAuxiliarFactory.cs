/*
 * Collects the values of one document item through chainable setters and turns them into a
 * concrete IItem in Criar. Most setters store their argument in a private field and return the
 * same builder. Nothing is read until Criar, so setters can run in any order and any number of
 * times, and the last value wins. Criar picks one of six item classes from three tests made at
 * call time: whether the system calculates the item, whether the movement is an entry, and whether
 * produtoServico is a ProdutoHistorico. System-calculated product outputs are split once more on
 * objeto. Fields that were never set keep their defaults, so an untouched builder yields
 * ItemDocumentoAuxiliarSaidaServicoDigitado.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Entrada.DocumentoAuxiliar.Item;
using MelriRa.Application.Main.Dto.Entrada.Pessoas;
using MelriRa.Application.Main.Dto.Entrada.Pessoas.Interfaces;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public partial class ItemDocumentoAuxiliarFactory
    {
        /// <summary>
        /// Passed to every constructor in Criar, as are observacao, produtoServico,
        /// produtoServicoEmpresaReferencia, nCMNBS, empresa, destinatario and cancelado.
        /// </summary>
        private DateTime dataHora;
        /// <summary>
        /// Both decimal counts reach only the three system-calculated item classes. None of the
        /// Digitado constructors in Criar takes a decimal count.
        /// </summary>
        private int decimaisPrecoUnitario;
        private int decimaisQuantidade;
        private string observacao;
        private decimal precoUnitario;
        /// <summary>
        /// Criar tests the runtime type of this value to choose between product and service items
        /// on outbound movements.
        /// </summary>
        private ProdutoServicoHistorico produtoServico;
        /// <summary>
        /// Filled by either SetarProdutoServicoEmpresaReferencia overload. The string overload
        /// parses, and the ObjectId overload copies the value directly.
        /// </summary>
        private ObjectId produtoServicoEmpresaReferencia;
        private NCMNBS nCMNBS;
        /// <summary>
        /// Read only by the two service constructors. Product items receive estoque in the matching
        /// position instead of a quantity.
        /// </summary>
        private decimal quantidade;
        private PessoaHistorico empresa;
        private PessoaHistorico destinatario;
        /// <summary>
        /// First switch in Criar. The default false selects the Digitado classes, which also
        /// receive totals set on this builder.
        /// </summary>
        private bool calculadoPeloSistema;
        /// <summary>
        /// Second switch in Criar. When true, the result is an entry product item whatever the kind
        /// of produtoServico.
        /// </summary>
        private bool movimentoEntrada;
        /// <summary>
        /// Every constructor receives both discount values and both other-expense values, each
        /// typed amount alongside its proportional counterpart.
        /// </summary>
        private decimal descontoDigitado;
        private decimal descontoProporcional;
        /// <summary>
        /// Holds the proportional share set by SetarOutrasDespesasProporcional. The typed amount
        /// lives in outrasDespesasDigitado.
        /// </summary>
        private decimal outrasDespesas;
        private decimal outrasDespesasDigitado;
        /// <summary>
        /// Used only by ItemDocumentoAuxiliarEntradaProdutoDigitado.
        /// </summary>
        private decimal totalLiquido;
        /// <summary>
        /// Used only by the two outbound Digitado classes.
        /// </summary>
        private decimal total;
        /// <summary>
        /// Passed to all three Digitado classes and to none of the system-calculated ones.
        /// </summary>
        private decimal totalBruto;
        /// <summary>
        /// Reaches only the two entry item classes. Outbound product items can instead get
        /// fatorConversaoSaidaUtilizado.
        /// </summary>
        private FatorConversao fatorConversao;
        /// <summary>
        /// Passed to the three outbound product classes. Service items get tecnico in its place.
        /// </summary>
        private PessoaHistorico vendedor;
        /// <summary>
        /// Passed to all five outbound classes and to neither entry class.
        /// </summary>
        private TabelaPreco tabelaPreco;
        /// <summary>
        /// percentual and ipi go to the five product classes. iss goes only to the two service
        /// classes.
        /// </summary>
        private IPercentual percentual;
        private IIPI ipi;
        private IISS iss;
        /// <summary>
        /// Freight and insurance are passed to every constructor.
        /// </summary>
        private decimal frete;
        private decimal seguro;
        /// <summary>
        /// Read only by the two service constructors.
        /// </summary>
        private PessoaHistorico tecnico;
        /// <summary>
        /// Decides between ItemDocumentoAuxiliarSaidaProduto and
        /// ItemDocumentoAuxiliarSaidaProdutoObjeto. It is passed, together with animal, to that
        /// object class and to both service classes.
        /// </summary>
        private ObjetoMovimentacao objeto;
        private AnimalMovimentacao animal;
        private bool cancelado;
        /// <summary>
        /// operacaoFiscal, autorizacoes, pis, cofins, numeroPedidoCompra, numeroItemPedidoCompra,
        /// percentualReformaTributaria and segmentacao are passed to all six constructors.
        /// </summary>
        private OperacaoFiscal operacaoFiscal;
        /// <summary>
        /// The first argument of every product constructor. Service constructors take quantidade
        /// there instead.
        /// </summary>
        private Estoque estoque;
        /// <summary>
        /// Both IBGE municipality codes are passed only to the service classes, as are
        /// codigoTributacaoMunicipio and descritivoConcatenado.
        /// </summary>
        private int codigoIbgeMunicipioOcorrencia;
        private string observacaoDigitada;
        private IEnumerable<Autorizacao> autorizacoes;
        /// <summary>
        /// Passed to the five product classes only.
        /// </summary>
        private string codigoEspecificadorSubstituicaoTributaria;
        /// <summary>
        /// condicaoEspecial and limiteDesconto go to every outbound class and to neither entry
        /// class.
        /// </summary>
        private ICondicaoEspecial condicaoEspecial;
        private decimal limiteDesconto;
        /// <summary>
        /// Both weights are passed only to product classes, as is descontarValorIcmsDesonerado.
        /// </summary>
        private decimal pesoBruto;
        private decimal pesoLiquido;
        private string codigoTributacaoMunicipio;
        private bool descontarValorIcmsDesonerado;
        private string numeroPedidoCompra;
        private string numeroItemPedidoCompra;
        private IPISCOFINS pis;
        private IPISCOFINS cofins;
        /// <summary>
        /// Parsed from a string by SetarDepartamentoReferencia. Only outbound classes receive it.
        /// </summary>
        private ObjectId departamentoReferencia;
        private int codigoIbgeMunicipioIncidencia;
        private string descritivoConcatenado;
        /// <summary>
        /// Reaches only the two system-calculated outbound product classes. The Digitado product
        /// output does not receive it.
        /// </summary>
        private bool canceladoPorDevolucao;
        /// <summary>
        /// Passed only to ItemDocumentoAuxiliarSaidaProduto, the system-calculated outbound product
        /// without an object.
        /// </summary>
        private FatorConversaoSaida fatorConversaoSaidaUtilizado;
        private IPercentualReformaTributaria percentualReformaTributaria;
        /// <summary>
        /// Can only be replaced through SetarSegmentacao, which skips null and "Nenhum" values.
        /// </summary>
        private Segmentacao segmentacao;

        /// <summary>
        /// Each setter returns this so calls can be chained, as in
        /// SetarQuantidade(2m).SetarPrecoUnitario(10m).Criar(). Only the final Criar returns
        /// something other than the builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "quantidade", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarQuantidade(decimal quantidade)
        {
            this.quantidade = quantidade;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "decimaisQuantidade", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarDecimaisQuantidade(int decimaisQuantidade)
        {
            this.decimaisQuantidade = decimaisQuantidade;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "precoUnitario", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarPrecoUnitario(decimal precoUnitario)
        {
            this.precoUnitario = precoUnitario;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "decimaisPrecoUnitario", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarDecimaisPrecoUnitario(int decimaisPrecoUnitario)
        {
            this.decimaisPrecoUnitario = decimaisPrecoUnitario;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "dataHora", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarDataHora(DateTime dataHora)
        {
            this.dataHora = dataHora;
            return this;
        }

        /// <summary>
        /// A ProdutoHistorico leads to a product item on outbound movements. Any other history
        /// object, or null, leads to a service item, because the type test in Criar is false for
        /// both.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "produtoServico", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarProdutoServico(ProdutoServicoHistorico produtoServico)
        {
            this.produtoServico = produtoServico;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "produtoServicoEmpresaReferencia", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarProdutoServicoEmpresaReferencia(string produtoServicoEmpresaReferencia)
        {
            // The Boolean result is discarded. An out argument is always assigned, so a string
            // that fails to parse still overwrites any reference stored earlier, and no exception
            // is raised.
            ObjectId.TryParse(produtoServicoEmpresaReferencia, out this.produtoServicoEmpresaReferencia);
            return this;
        }

        /// <summary>
        /// Copies the reference as given, with no parsing step.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "produtoServicoEmpresaReferencia", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarProdutoServicoEmpresaReferencia(ObjectId produtoServicoEmpresaReferencia)
        {
            this.produtoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            return this;
        }


        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "NCMNBS", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarNCMNBS(NCMNBS nCMNBS)
        {
            this.nCMNBS = nCMNBS;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "observacao", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarObservacao(string observacao)
        {
            this.observacao = observacao;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "observacao", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarNumeroPedidoCompra(string numeroPedidoCompra)
        {
            this.numeroPedidoCompra = numeroPedidoCompra;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "observacao", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarNumeroItemPedidoCompra(string numeroItemPedidoCompra)
        {
            this.numeroItemPedidoCompra = numeroItemPedidoCompra;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "empresa", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarEmpresa(PessoaHistorico empresa)
        {
            this.empresa = empresa;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "destinatario", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarDestinatario(PessoaHistorico destinatario)
        {
            this.destinatario = destinatario;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "calculadoPeloSistema", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarCalculadoPeloSistema(bool calculadoPeloSistema)
        {
            this.calculadoPeloSistema = calculadoPeloSistema;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "movimentoEntrada", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarMovimentoEntrada(bool movimentoEntrada)
        {
            this.movimentoEntrada = movimentoEntrada;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "descontoDigitado", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarDescontoDigitado(decimal descontoDigitado)
        {
            this.descontoDigitado = descontoDigitado;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "descontoProporcional", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarDescontoProporcional(decimal descontoProporcional)
        {
            this.descontoProporcional = descontoProporcional;
            return this;
        }

        /// <summary>
        /// Despite its parameter name, this fills the proportional expense field. The typed amount
        /// goes through SetarOutrasDespesasDigitado into a separate field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "outrasDespesas", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarOutrasDespesasProporcional(decimal outrasDespesas)
        {
            this.outrasDespesas = outrasDespesas;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "outrasDespesas", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarOutrasDespesasDigitado(decimal outrasDespesas)
        {
            this.outrasDespesasDigitado = outrasDespesas;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "totalLiquido", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarTotalLiquido(decimal totalLiquido)
        {
            this.totalLiquido = totalLiquido;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "total", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarTotal(decimal total)
        {
            this.total = total;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "totalBruto", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarTotalBruto(decimal totalBruto)
        {
            this.totalBruto = totalBruto;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "fatorConversao", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarFatorConversao(FatorConversao fatorConversao)
        {
            this.fatorConversao = fatorConversao;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "tabelaPreco", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarTabelaPreco(TabelaPreco tabelaPreco)
        {
            this.tabelaPreco = tabelaPreco;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "vendedor", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarVendedor(PessoaHistorico vendedor)
        {
            this.vendedor = vendedor;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "tecnico", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarTecnico(PessoaHistorico tecnico)
        {
            this.tecnico = tecnico;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "percentual", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarPercentual(IPercentual percentual)
        {
            this.percentual = percentual;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "ipi", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarIpi(IIPI ipi)
        {
            this.ipi = ipi;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "iss", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarIss(IISS iss)
        {
            this.iss = iss;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "frete", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarFrete(decimal frete)
        {
            this.frete = frete;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "seguro", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarSeguro(decimal seguro)
        {
            this.seguro = seguro;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "objeto", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarObjeto(ObjetoMovimentacao objeto)
        {
            this.objeto = objeto;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "animal", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarAnimal(AnimalMovimentacao animal)
        {
            this.animal = animal;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "cancelado", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarCancelado(bool cancelado)
        {
            this.cancelado = cancelado;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "operacaoFiscal", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarOperacaoFiscal(OperacaoFiscal operacaoFiscal)
        {
            this.operacaoFiscal = operacaoFiscal;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "estoque", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarEstoque(Estoque estoque)
        {
            this.estoque = estoque;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "codigoIbgeMunicipioOcorrencia", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarCodigoIbgeMunicipioOcorrencia(int codigoIbgeMunicipioOcorrencia)
        {
            this.codigoIbgeMunicipioOcorrencia = codigoIbgeMunicipioOcorrencia;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "codigoIbgeMunicipioIncidencia", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarCodigoIbgeMunicipioIncidencia(int codigoIbgeMunicipioIncidencia)
        {
            this.codigoIbgeMunicipioIncidencia = codigoIbgeMunicipioIncidencia;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "observacaoDigitada", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarObservacaoDigitada(string observacaoDigitada)
        {
            this.observacaoDigitada = observacaoDigitada;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "autorizacoes", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarAutorizacoes(IEnumerable<Autorizacao> autorizacoes)
        {
            this.autorizacoes = autorizacoes;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "codigoEspecificadorSubstituicaoTributaria", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarCodigoEspecificadorSubstituicaoTributaria(string codigoEspecificadorSubstituicaoTributaria)
        {
            this.codigoEspecificadorSubstituicaoTributaria = codigoEspecificadorSubstituicaoTributaria;
            return this;
        }

        /// <summary>
        /// The base version keeps nothing from its argument and only returns the builder, so here
        /// the value never reaches Criar. Being virtual, it can be overridden to store it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "codigoBeneficioFiscalUf", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarCodigoBeneficioFiscalUf(string codigoBeneficioFiscalUf)
        {
            return this;
        }

        /// <summary>
        /// Like SetarCodigoBeneficioFiscalUf, the argument is not kept in this class, and only the
        /// builder is returned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "chaveAcessoDfeReferenciado", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarChaveAcessoDfeReferenciado(string chaveAcessoDfeReferenciado)
        {
            return this;
        }

        /// <summary>
        /// Returns the builder without storing the item number.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "numeroItemDfeReferenciado", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarNumeroItemDfeReferenciado(int numeroItemDfeReferenciado)
        {
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "condicaoEspecial", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarCondicaoEspecial(ICondicaoEspecial condicaoEspecial)
        {
            this.condicaoEspecial = condicaoEspecial;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "limiteDesconto", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarLimiteDesconto(decimal limiteDesconto)
        {
            this.limiteDesconto = limiteDesconto;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "pis", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarPis(IPISCOFINS pis)
        {
            this.pis = pis;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "cofins", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarCofins(IPISCOFINS cofins)
        {
            this.cofins = cofins;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "pesoBruto", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarPesoBruto(decimal pesoBruto)
        {
            this.pesoBruto = pesoBruto;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "pesoLiquido", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarPesoLiquido(decimal pesoLiquido)
        {
            this.pesoLiquido = pesoLiquido;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "codigoTributacaoMunicipio", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarCodigoTributacaoMunicipio(string codigoTributacaoMunicipio)
        {
            this.codigoTributacaoMunicipio = codigoTributacaoMunicipio;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "descontarValorIcmsDesonerado", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarDescontarValorIcmsDesonerado(bool descontarValorIcmsDesonerado)
        {
            this.descontarValorIcmsDesonerado = descontarValorIcmsDesonerado;
            return this;
        }

        /// <summary>
        /// Delegates conversion to HelperObjectId.TryParseReferencia, whereas the string overload
        /// for the product reference calls ObjectId.TryParse directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "departamentoReferencia", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarDepartamentoReferencia(string departamentoReferencia)
        {
            this.departamentoReferencia = HelperObjectId.TryParseReferencia(departamentoReferencia);
            return this;
        }

        /// <summary>
        /// The stored formula is passed to the five product classes and to neither service class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "formulaDifal", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarFormulaDifal(FormulaDifal formulaDifal)
        {
            this.formulaDifal = formulaDifal;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "descritivoConcatenado", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarDescritivoConcatenado(string descritivoConcatenado)
        {
            this.descritivoConcatenado = descritivoConcatenado;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "canceladoPorDevolucao", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarCanceladoPorDevolucao(bool canceladoPorDevolucao)
        {
            this.canceladoPorDevolucao = canceladoPorDevolucao;
            return this;
        }

        /// <summary>
        /// As with the other bodiless setters, the code is not stored and only the builder comes
        /// back.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "codigoBeneficioFiscalCreditoPresumido", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarCodigoBeneficioFiscalCreditoPresumido(string codigoBeneficioFiscalCreditoPresumido)
        {
            return this;
        }

        /// <summary>
        /// The percentage is not kept in this class, so Criar passes none to any item.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "percentualPresumido", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarPercentualCreditoPresumido(decimal percentualPresumido)
        {
            return this;
        }

        /// <summary>
        /// Like formulaDifal, this is passed only to the five product constructors.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "formulaCreditoPresumido", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarFormulaCreditoPresumido(FormulaCreditoPresumido formulaCreditoPresumido)
        {
            this.formulaCreditoPresumido = formulaCreditoPresumido;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "fatorConversaoSaida", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarFatorConversaoSaidaUtilizado(FatorConversaoSaida fatorConversaoSaida)
        {
            this.fatorConversaoSaidaUtilizado = fatorConversaoSaida;
            return this;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "percentualReformaTributaria", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarPercentualReformaTributaria(IPercentualReformaTributaria percentualReformaTributaria)
        {
            this.percentualReformaTributaria = percentualReformaTributaria;
            return this;
        }

        /// <summary>
        /// A null segmentacao, or one whose Descricao equals "Nenhum" exactly (ordinal,
        /// case-sensitive), is ignored, and the field keeps its previous value, which is null if
        /// never set. For example, setting a real segment and then one described "Nenhum" leaves
        /// the real segment in place.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:AvoidUnusedParameters", MessageId = "segmentacao", Justification = "Método criado para ser sobrescrito")]
        public virtual ItemDocumentoAuxiliarFactory SetarSegmentacao(Segmentacao segmentacao)
        {
            if (segmentacao is null || segmentacao.Descricao.Equals("Nenhum"))
            {
                return this;
            }

            this.segmentacao = segmentacao;
            return this;
        }

        /// <summary>
        /// Builds a new item on every call from the current field values and resets nothing, so
        /// repeated calls give separate items with the same data. For example, with
        /// calculadoPeloSistema true, movimentoEntrada false, a ProdutoHistorico and objeto null,
        /// the result is ItemDocumentoAuxiliarSaidaProduto. Adding an objeto whose Objeto is not
        /// null makes the same values give ItemDocumentoAuxiliarSaidaProdutoObjeto.
        /// </summary>
        public virtual IItem Criar()
        {
            // On this path the constructors receive both decimal counts but no total, totalLiquido
            // or totalBruto.
            if (calculadoPeloSistema)
            {
                // Entry movements return here before the product type is checked. An entry item is
                // always ItemDocumentoAuxiliarEntradaProduto, even when produtoServico is not a
                // ProdutoHistorico.
                if (movimentoEntrada)
                {
                    // The entry item gets fatorConversao, but no vendedor, tabelaPreco,
                    // condicaoEspecial, limiteDesconto or departamentoReferencia.
                    return new ItemDocumentoAuxiliarEntradaProduto(
                        estoque,
                        decimaisQuantidade,
                        precoUnitario,
                        decimaisPrecoUnitario,
                        descontoDigitado,
                        descontoProporcional,
                        outrasDespesasDigitado,
                        outrasDespesas,
                        frete,
                        seguro,
                        dataHora,
                        observacao,
                        produtoServico,
                        produtoServicoEmpresaReferencia,
                        nCMNBS,
                        fatorConversao,
                        empresa,
                        destinatario,
                        cancelado,
                        observacaoDigitada,
                        operacaoFiscal,
                        ipi,
                        percentual,
                        autorizacoes,
                        pis,
                        cofins,
                        codigoEspecificadorSubstituicaoTributaria,
                        numeroPedidoCompra,
                        numeroItemPedidoCompra,
                        pesoBruto,
                        pesoLiquido,
                        descontarValorIcmsDesonerado,
                        formulaDifal,
                        formulaCreditoPresumido,
                        percentualReformaTributaria,
                        segmentacao);
                }

                // False for null and for any history that isn't a ProdutoHistorico. Those cases
                // fall through to the service constructor at the end of this branch.
                if (produtoServico is ProdutoHistorico)
                {
                    // A missing objeto and an objeto with no inner Objeto both mean no object. The
                    // outer test runs first, so objeto.Objeto is never read when objeto is null.
                    if (HelperObject.IsNull(objeto) || HelperObject.IsNull(objeto.Objeto))
                    {
                        // The plain product output is the only class handed
                        // fatorConversaoSaidaUtilizado. It receives neither objeto nor animal.
                        return new ItemDocumentoAuxiliarSaidaProduto(
                            estoque,
                            decimaisQuantidade,
                            precoUnitario,
                            decimaisPrecoUnitario,
                            descontoDigitado,
                            descontoProporcional,
                            outrasDespesasDigitado,
                            outrasDespesas,
                            frete,
                            seguro,
                            dataHora,
                            observacao,
                            produtoServico,
                            produtoServicoEmpresaReferencia,
                            nCMNBS,
                            empresa,
                            destinatario,
                            vendedor,
                            tabelaPreco,
                            cancelado,
                            observacaoDigitada,
                            operacaoFiscal,
                            ipi,
                            percentual,
                            autorizacoes,
                            pis,
                            cofins,
                            codigoEspecificadorSubstituicaoTributaria,
                            condicaoEspecial,
                            limiteDesconto,
                            numeroPedidoCompra,
                            numeroItemPedidoCompra,
                            pesoBruto,
                            pesoLiquido,
                            descontarValorIcmsDesonerado,
                            departamentoReferencia,
                            formulaDifal,
                            formulaCreditoPresumido,
                            canceladoPorDevolucao,
                            percentualReformaTributaria,
                            segmentacao,
                            fatorConversaoSaidaUtilizado);
                    }

                    // Reached only when objeto and its Objeto are both present. This class
                    // receives objeto and animal together with the usual product arguments.
                    return new ItemDocumentoAuxiliarSaidaProdutoObjeto(
                        estoque,
                        decimaisQuantidade,
                        precoUnitario,
                        decimaisPrecoUnitario,
                        descontoDigitado,
                        descontoProporcional,
                        outrasDespesasDigitado,
                        outrasDespesas,
                        frete,
                        seguro,
                        dataHora,
                        observacao,
                        produtoServico,
                        produtoServicoEmpresaReferencia,
                        nCMNBS,
                        empresa,
                        destinatario,
                        vendedor,
                        tabelaPreco,
                        cancelado,
                        observacaoDigitada,
                        operacaoFiscal,
                        ipi,
                        percentual,
                        autorizacoes,
                        pis,
                        cofins,
                        codigoEspecificadorSubstituicaoTributaria,
                        condicaoEspecial,
                        limiteDesconto,
                        objeto,
                        animal,
                        numeroPedidoCompra,
                        numeroItemPedidoCompra,
                        pesoBruto,
                        pesoLiquido,
                        descontarValorIcmsDesonerado,
                        departamentoReferencia,
                        formulaDifal,
                        formulaCreditoPresumido,
                        canceladoPorDevolucao,
                        percentualReformaTributaria,
                        segmentacao);
                }

                // The service item starts from quantidade instead of estoque. In place of the
                // product-only ipi, percentual and weights, it receives tecnico, iss, both IBGE
                // codes, codigoTributacaoMunicipio and descritivoConcatenado.
                return new ItemDocumentoAuxiliarSaidaServico(
                    quantidade,
                    decimaisQuantidade,
                    precoUnitario,
                    decimaisPrecoUnitario,
                    descontoProporcional,
                    descontoDigitado,
                    outrasDespesasDigitado,
                    outrasDespesas,
                    frete,
                    seguro,
                    dataHora,
                    observacao,
                    codigoIbgeMunicipioOcorrencia,
                    codigoIbgeMunicipioIncidencia,
                    produtoServico,
                    produtoServicoEmpresaReferencia,
                    nCMNBS,
                    empresa,
                    destinatario,
                    tecnico,
                    tabelaPreco,
                    objeto,
                    animal,
                    cancelado,
                    observacaoDigitada,
                    autorizacoes,
                    pis,
                    cofins,
                    operacaoFiscal,
                    iss,
                    condicaoEspecial,
                    limiteDesconto,
                    numeroPedidoCompra,
                    numeroItemPedidoCompra,
                    codigoTributacaoMunicipio,
                    departamentoReferencia,
                    descritivoConcatenado,
                    percentualReformaTributaria,
                    segmentacao);
            }

            // Reached whenever calculadoPeloSistema is false, including when it was never set.
            // These constructors take no decimal counts but do receive totals supplied by the
            // caller.
            if (movimentoEntrada)
            {
                // The typed entry item is given totalLiquido and totalBruto, and total is not
                // passed here.
                return new ItemDocumentoAuxiliarEntradaProdutoDigitado(
                    estoque,
                    precoUnitario,
                    descontoDigitado,
                    descontoProporcional,
                    outrasDespesasDigitado,
                    outrasDespesas,
                    dataHora,
                    observacao,
                    produtoServico,
                    produtoServicoEmpresaReferencia,
                    nCMNBS,
                    percentual,
                    ipi,
                    fatorConversao,
                    frete,
                    seguro,
                    totalLiquido,
                    totalBruto,
                    cancelado,
                    observacaoDigitada,
                    operacaoFiscal,
                    autorizacoes,
                    pis,
                    cofins,
                    codigoEspecificadorSubstituicaoTributaria,
                    numeroPedidoCompra,
                    numeroItemPedidoCompra,
                    pesoBruto,
                    pesoLiquido,
                    empresa,
                    destinatario,
                    descontarValorIcmsDesonerado,
                    formulaDifal,
                    formulaCreditoPresumido,
                    percentualReformaTributaria,
                    segmentacao);
            }

            // The same type test as in the system branch, but with no objeto check, so a typed
            // product output never carries objeto or animal.
            if (produtoServico is ProdutoHistorico)
            {
                // Receives total and totalBruto. Neither canceladoPorDevolucao nor
                // fatorConversaoSaidaUtilizado is passed on this path.
                return new ItemDocumentoAuxiliarSaidaProdutoDigitado(
                    estoque,
                    precoUnitario,
                    descontoDigitado,
                    descontoProporcional,
                    outrasDespesasDigitado,
                    outrasDespesas,
                    dataHora,
                    observacao,
                    produtoServico,
                    produtoServicoEmpresaReferencia,
                    nCMNBS,
                    percentual,
                    ipi,
                    frete,
                    seguro,
                    total,
                    totalBruto,
                    vendedor,
                    cancelado,
                    observacaoDigitada,
                    tabelaPreco,
                    operacaoFiscal,
                    autorizacoes,
                    pis,
                    cofins,
                    codigoEspecificadorSubstituicaoTributaria,
                    condicaoEspecial,
                    limiteDesconto,
                    numeroPedidoCompra,
                    numeroItemPedidoCompra,
                    pesoBruto,
                    pesoLiquido,
                    empresa,
                    destinatario,
                    descontarValorIcmsDesonerado,
                    departamentoReferencia,
                    formulaDifal,
                    formulaCreditoPresumido,
                    percentualReformaTributaria,
                    segmentacao);
            }

            // Final fallback, also reached when produtoServico was never set. Like the system
            // service item it takes quantidade, tecnico, iss, objeto and animal, and in addition
            // total and totalBruto.
            return new ItemDocumentoAuxiliarSaidaServicoDigitado(
                quantidade,
                precoUnitario,
                descontoDigitado,
                descontoProporcional,
                outrasDespesasDigitado,
                outrasDespesas,
                dataHora,
                observacao,
                codigoIbgeMunicipioOcorrencia,
                codigoIbgeMunicipioIncidencia,
                produtoServico,
                produtoServicoEmpresaReferencia,
                nCMNBS,
                iss,
                frete,
                seguro,
                total,
                totalBruto,
                tecnico,
                tabelaPreco,
                objeto,
                animal,
                cancelado,
                observacaoDigitada,
                operacaoFiscal,
                autorizacoes,
                pis,
                cofins,
                condicaoEspecial,
                limiteDesconto,
                numeroPedidoCompra,
                numeroItemPedidoCompra,
                codigoTributacaoMunicipio,
                empresa,
                destinatario,
                departamentoReferencia,
                descritivoConcatenado,
                percentualReformaTributaria,
                segmentacao);
        }
    }
}
