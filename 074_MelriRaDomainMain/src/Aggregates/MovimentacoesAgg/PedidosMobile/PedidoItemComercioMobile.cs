/*
 * Models one commerce line of a mobile order as an immutable-style value whose fluent Com* methods
 * each set one property and then return a fresh copy produced by Build. PreencherDependencias must
 * run before the other methods: it resolves the price table and product or service from the
 * referenced ids and picks the state, municipal and IBS/CBS tax percentages using the order's
 * client and company. CriarItem then turns the line into a movement item, choosing the
 * document-auxiliary factory for orders and production orders and the general item factory
 * otherwise. CriarDetDto fills the electronic receipt detail from the stock quantity and the
 * line's prices.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public partial class PedidoItemComercioMobile : PedidoItemMobile, IPedidoItemMobile, IPedidoItemProdutoServicoEmpresaMobile
    {
        #region Ctor EntityFramework

        /// <summary>
        /// Parameterless constructor used by Entity Framework materialization and by Criar.
        /// </summary>
        private PedidoItemComercioMobile() : base() { }

        #endregion

        #region Propriedades

        /// <summary>
        /// Stock entry carried by the line; CriarDetDto reads its Quantidade, so the line must have
        /// one before a receipt detail is built.
        /// </summary>
        public virtual Estoque Estoque { get; protected set; }

        public virtual decimal PrecoUnitario { get; protected set; }

        /// <summary>
        /// Discount keyed in for this line, as opposed to DescontoCalculado, which CriarItem passes
        /// on as the proportional discount.
        /// </summary>
        public virtual decimal DescontoDigitado { get; protected set; }

        public virtual decimal DescontoCalculado { get; protected set; }

        public virtual decimal OutrasDespesasDigitado { get; protected set; }

        public virtual decimal OutrasDespesasCalculado { get; protected set; }

        public virtual decimal Quantidade { get; protected set; }

        public virtual ObjectId DepartamentoReferencia { get; protected set; }

        public virtual string Observacao { get; protected set; }

        public virtual bool Cancelado { get; protected set; }
        #endregion

        #region Builder

        /// <summary>
        /// Copies the current property values into a new instance through the full constructor;
        /// values not listed here, such as those filled by PreencherDependencias, do not reach the
        /// copy.
        /// </summary>
        protected virtual PedidoItemComercioMobile Build() => new PedidoItemComercioMobile(estoque: Estoque,
            precounitario: PrecoUnitario,
            descontoDigitado: DescontoDigitado,
            descontoCalculado: DescontoCalculado,
            total: Total,
            vendedorreferencia: VendedorReferencia,
            tecnicoReferencia: TecnicoReferencia,
            percentualComissao: PercentualComissao,
            produtoservicoempresareferencia: ProdutoServicoEmpresaReferencia,
            tabelaPrecoReferencia: TabelaPrecoReferencia,
            departamentoReferencia: DepartamentoReferencia,
            observacao: Observacao,
            quantidade: Quantidade,
            cancelado: Cancelado,
            outrasDespesasDigitado: OutrasDespesasDigitado,
            outrasDespesasCalculado: OutrasDespesasCalculado);

        #endregion Builder

        #region Factories

        /// <summary>
        /// Entry point for the fluent chain, starting from an instance with every property at its
        /// default.
        /// </summary>
        public static PedidoItemComercioMobile Criar() => new PedidoItemComercioMobile();

        /// <summary>
        /// Each Com* method below sets the property on the current instance and returns the copy
        /// from Build, so callers must keep the returned value and chain from it.
        /// </summary>
        public virtual PedidoItemComercioMobile ComEstoque(Estoque estoque)
        {
            Estoque = estoque;
            return Build();
        }

        public virtual PedidoItemComercioMobile ComPrecoUnitario(decimal precounitario)
        {
            PrecoUnitario = precounitario;
            return Build();
        }

        public virtual PedidoItemComercioMobile ComDescontoDigitado(decimal desconto)
        {
            DescontoDigitado = desconto;
            return Build();
        }

        public virtual PedidoItemComercioMobile ComDescontoCalculado(decimal desconto)
        {
            DescontoCalculado = desconto;
            return Build();
        }

        public virtual PedidoItemComercioMobile ComOutrasDespesasDigitado(decimal outrasDespesas)
        {
            OutrasDespesasDigitado = outrasDespesas;
            return Build();
        }

        public virtual PedidoItemComercioMobile ComOutrasDespesasCalculado(decimal outrasDespesas)
        {
            OutrasDespesasCalculado = outrasDespesas;
            return Build();
        }

        public virtual PedidoItemComercioMobile ComTotal(decimal total)
        {
            Total = total;
            return Build();
        }

        public virtual PedidoItemComercioMobile ComVendedorReferencia(ObjectId vendedorreferencia)
        {
            VendedorReferencia = vendedorreferencia;
            return Build();
        }

        public virtual PedidoItemComercioMobile ComTecnicoReferencia(ObjectId tecnicoReferencia)
        {
            TecnicoReferencia = tecnicoReferencia;
            return Build();
        }

        public virtual PedidoItemComercioMobile ComPercentualComissao(decimal percentualComissao)
        {
            PercentualComissao = percentualComissao;
            return Build();
        }

        public virtual PedidoItemComercioMobile ComProdutoServicoEmpresaReferencia(ObjectId produtoservicoempresareferencia)
        {
            ProdutoServicoEmpresaReferencia = produtoservicoempresareferencia;
            return Build();
        }

        public virtual PedidoItemComercioMobile ComTabelaPrecoReferencia(ObjectId tabelaPrecoReferencia)
        {
            TabelaPrecoReferencia = tabelaPrecoReferencia;
            return Build();
        }

        public virtual PedidoItemComercioMobile ComDepartamentoReferencia(ObjectId departamentoReferencia)
        {
            DepartamentoReferencia = departamentoReferencia;
            return Build();
        }

        public virtual PedidoItemComercioMobile ComObservacao(string observacao)
        {
            Observacao = observacao;
            return Build();
        }

        public virtual PedidoItemComercioMobile ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }

        public virtual PedidoItemComercioMobile ComCancelado(bool cancelado)
        {
            Cancelado = cancelado;
            return Build();
        }

        #endregion Factories

        #region Properties


        public virtual ObjectId ProdutoServicoEmpresaReferencia { get; protected set; }

        #endregion Properties

        #region Métodos

        /// <summary>
        /// Looks up the price table and product or service by the stored references, then sets
        /// OperacaoFiscal, Percentual and PercentualReformaTributaria on this instance and returns
        /// it.
        /// </summary>
        public virtual IPedidoItemMobile PreencherDependencias(PedidoMobile pedidoMobile,
            IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa,
            IEnumerable<TabelaPreco> tabelasPreco)
        {
            // FirstOrDefault leaves TabelaPreco null when no table in the list has the referenced
            // id.
            TabelaPreco = tabelasPreco.FirstOrDefault(x => x.Id.Equals(TabelaPrecoReferencia));
            ProdutoServicoEmpresa = produtosServicosEmpresa.FirstOrDefault(x => x.Id.Equals(ProdutoServicoEmpresaReferencia));

            // The callback works on the product side of the line; it takes the state tax
            // percentage and its fiscal operation from the product's state taxation.
            ProdutoServicoEmpresa.ToDo<ProdutoEmpresa>(produtoEmpresa =>
            {
                Percentual percentual;

                // A non-contributor order skips the destination lookup and uses the product's
                // non-contributor percentage.
                if (pedidoMobile.TributarComoNaoContribuinte)
                {
                    percentual = produtoEmpresa.TributacaoEstadual
                        .ObterPercentualNaoContribuinte();
                }
                else
                {

                    // The destination state is the client's main address state when that address
                    // converts to a national address with a municipality; otherwise it falls back
                    // to the company's own address state, for example a client whose address
                    // yields null from the conversion.
                    percentual = produtoEmpresa.TributacaoEstadual
                        .ObterPercentual(pedidoMobile.Cliente.Carteira.EnderecoPrincipal.To<EnderecoNacional>()?.Municipio?.Uf
                            ?? pedidoMobile.Empresa.Carteira.EnderecoPrincipal.To<EnderecoNacional>().Municipio.Uf,
                        pedidoMobile.ClienteEstrangeiro,
                        pedidoMobile.Cliente.Classificacao,
                        calculadoPeloSistema: true);
                }

                // The fiscal operation follows the chosen percentage, so both stay consistent with
                // one another.
                this.OperacaoFiscal = percentual.OperacaoFiscal;
                this.Percentual = percentual;
            });


            // Runs after the product branch and before the service branch, for products and
            // services alike.
            AplicarTributacaoReformaTributaria(pedidoMobile, ProdutoServicoEmpresa);

            // Runs last, so for a service line the ISS fiscal operation from municipal taxation is
            // the value that remains in OperacaoFiscal.
            ProdutoServicoEmpresa.ToDo<ServicoEmpresa>(servicoEmpresa =>
            {
                this.OperacaoFiscal = servicoEmpresa.TributacaoMunicipal.Iss.OperacaoFiscal;
            });
            return this;
        }

        /// <summary>
        /// Picks the IBS/CBS percentage with the same contributor and destination-state rules as
        /// the state tax lookup.
        /// </summary>
        private void AplicarTributacaoReformaTributaria(PedidoMobile pedidoMobile, ProdutoServicoEmpresa produtoServicoEmpresa)
        {
            IPercentualReformaTributaria percentualReformaTributaria = null;

            if (pedidoMobile.TributarComoNaoContribuinte)
                percentualReformaTributaria = produtoServicoEmpresa.TributacaoIbsCbs
                    .ObterPercentualNaoContribuinte();
            else
                percentualReformaTributaria = produtoServicoEmpresa.TributacaoIbsCbs
                    .ObterPercentual(pedidoMobile.Cliente.Carteira.EnderecoPrincipal.To<EnderecoNacional>()?.Municipio?.Uf
                        ?? pedidoMobile.Empresa.Carteira.EnderecoPrincipal.To<EnderecoNacional>().Municipio.Uf,
                    pedidoMobile.ClienteEstrangeiro,
                    pedidoMobile.Cliente.Classificacao,
                    calculadoPeloSistema: true);

            // A null result leaves any PercentualReformaTributaria already on the line unchanged
            // instead of clearing it.
            if (percentualReformaTributaria.IsNotNull())
            {
                PercentualReformaTributaria = percentualReformaTributaria;
            }

        }

        /// <summary>
        /// Builds the movement item for the given movement type, reading the values prepared by the
        /// fluent chain and PreencherDependencias.
        /// </summary>
        public virtual IItem CriarItem(PedidoMobile pedidoMobile, TipoMovimentacao tipoMovimentacao)
        {
            switch (tipoMovimentacao)
            {
                case TipoMovimentacao.Pedido:
                    // The company's historical person supplies the municipality whose IBGE code is
                    // used for both the occurrence and the incidence code below.
                    var pessoaHistorico = pedidoMobile.Empresa.ObterPessoaHistorico();

                    var itemDocumentoAuxiliarFactory = this.CriarItemDocumentoAuxiliarFactory(pedidoMobile, tipoMovimentacao)
                        .SetarEstoque(Estoque)
                        .SetarPrecoUnitario(PrecoUnitario)
                        .SetarDescontoDigitado(DescontoDigitado)
                        .SetarDescontoProporcional(DescontoCalculado)
                        .SetarOutrasDespesasDigitado(OutrasDespesasDigitado)
                        .SetarDepartamentoReferencia(DepartamentoReferencia.ToString())
                        .SetarQuantidade(Quantidade)
                        .SetarTabelaPreco(TabelaPreco)
                        .SetarCodigoIbgeMunicipioOcorrencia(pessoaHistorico?.EnderecoPrincipal?.Municipio?.CodigoIbge ?? 0)
                        .SetarCodigoIbgeMunicipioIncidencia(pessoaHistorico?.EnderecoPrincipal?.Municipio?.CodigoIbge ?? 0)
                        .SetarObservacaoDigitada(Observacao)
                        .SetarCancelado(Cancelado);

                    // The pattern binds the order's movement object only when it is not null.
                    if (pedidoMobile.ObjetoMovimentacao is { } objetoMovimentacaoIngresso)
                    {
                        // Loads the full object record through the order's read repository using
                        // the reference parsed from its stored text.
                        var objeto = pedidoMobile.ObjetoRepositoryRead.GetById(objetoMovimentacaoIngresso.ObjetoReferencia.TryParseReferencia());

                        var objetoMovimentacao = ObjetoMovimentacaoFactory.Init()
                            .SetarDataFinalGarantia(objetoMovimentacaoIngresso.DataGarantia)
                            .SetarDefeito(objetoMovimentacaoIngresso.Defeito)
                            .SetarDiagnostico(objetoMovimentacaoIngresso.Diagnostico)
                            .SetarObjeto(objeto)
                            .SetarPossuiGarantia(objetoMovimentacaoIngresso.ComGarantia)
                            .Criar();

                        itemDocumentoAuxiliarFactory.SetarObjeto(objetoMovimentacao);
                    }

                    // Attaches the animal data from the order when the order carries it, in
                    // addition to any movement object.
                    if (pedidoMobile.AnimalMovimentacao is not null)
                    {
                        var animalMovimentacao = AnimalMovimentacaoFactory.Init()
                            .SetarAnimalReferencia(pedidoMobile.AnimalMovimentacao.AnimalReferencia)
                            .SetarAnimalNome(pedidoMobile.AnimalMovimentacao.AnimalNome)
                            .SetarAtendimento(pedidoMobile.AnimalMovimentacao.Atendimento)
                            .Criar();

                        itemDocumentoAuxiliarFactory.SetarAnimal(animalMovimentacao);
                    }


                    return itemDocumentoAuxiliarFactory.Criar();

                // Both production order directions share one build that also passes the
                // proportional other expenses.
                case TipoMovimentacao.OrdemProducaoSaida:
                case TipoMovimentacao.OrdemProducaoEntrada:
                    return this.CriarItemDocumentoAuxiliarFactory(pedidoMobile, tipoMovimentacao)
                        .SetarEstoque(Estoque)
                        .SetarPrecoUnitario(PrecoUnitario)
                        .SetarDescontoDigitado(DescontoDigitado)
                        .SetarDescontoProporcional(DescontoCalculado)
                        .SetarOutrasDespesasDigitado(OutrasDespesasDigitado)
                        .SetarOutrasDespesasProporcional(OutrasDespesasCalculado)
                        .SetarDepartamentoReferencia(DepartamentoReferencia.ToString())
                        .SetarQuantidade(Quantidade)
                        .SetarObservacaoDigitada(Observacao)
                        .SetarTabelaPreco(TabelaPreco)
                        .SetarCancelado(Cancelado)
                        .Criar();

                // Every other movement type uses the general item factory rather than the
                // document-auxiliary one.
                default:
                    var produtoEmpresa = ProdutoServicoEmpresa.To<ProdutoEmpresa>();

                    // When the line has no stock of its own, a product line creates one from the
                    // product's stock for the line quantity; a service line leaves it null.
                    Estoque estoque = produtoEmpresa is not null ? produtoEmpresa.Estoque.Criar(Quantidade) : null;

                    return this.CriarItemFactory(pedidoMobile, tipoMovimentacao)
                        .SetarEstoque(Estoque ?? estoque)
                        .SetarPrecoUnitario(PrecoUnitario)
                        .SetarDescontoDigitado(DescontoDigitado)
                        .SetarDescontoProporcional(DescontoCalculado)
                        .SetarOutrasDespesasDigitado(OutrasDespesasDigitado)
                        .SetarDepartamentoReferencia(DepartamentoReferencia.ToString())
                        .SetarQuantidade(Quantidade)
                        .SetarObservacaoDigitada(Observacao)
                        .SetarTabelaPreco(TabelaPreco)
                        .SetarCancelado(Cancelado)
                        .Criar();
            }
        }

        #endregion Métodos

        #region DanfeNfce

        /// <summary>
        /// Extends the base receipt detail with this line's quantity, unit price, typed discount,
        /// total and taxes.
        /// </summary>
        public override DetDto CriarDetDto(PedidoMobile pedidoMobile, int numeroItem)
        {
            var detDto = base.CriarDetDto(pedidoMobile, numeroItem);

            // Quantity comes from the stock entry, not from the Quantidade property, and the tax
            // is computed for that same quantity.
            detDto.Quantidade = Estoque.Quantidade;
            detDto.PrecoUnitario = PrecoUnitario;
            detDto.ValorDesconto = DescontoDigitado;
            detDto.ValorTotal = Total;
            detDto.Imposto = ObterImposto(Estoque.Quantidade);

            return detDto;
        }

        #endregion DanfeNfce
    }
}
