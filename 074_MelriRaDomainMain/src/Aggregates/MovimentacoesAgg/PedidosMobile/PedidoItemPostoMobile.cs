/*
 * Builds a fuel-station order line from a single fueling record and turns it into a stock movement
 * item and a fiscal document line. A chain of Com methods sets the references on the object.
 * PreencherDependencias then loads the fueling record, product, price table, fiscal operation and
 * tax percentages. CriarItem and CriarDetDto read the loaded fueling record, so
 * PreencherDependencias must run first.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Data.Core.Specification;
    using MongoDB.Bson;

    public partial class PedidoItemPostoMobile : PedidoItemMobile, IPedidoItemMobile
    {
        /// <summary>
        /// Fueling record loaded in PreencherDependencias from AbastecimentoReferencia. Litres,
        /// pump, nozzle, tank, meter readings and unit price all come from it.
        /// </summary>
        protected RegistroAbastecimento RegistroAbastecimento;

        public virtual string AbastecimentoReferencia { get; protected set; }

        private PedidoItemPostoMobile() : base()
        {
        }

        /// <summary>
        /// Returns a new instance made from the current reference, total, price table and seller
        /// values.
        /// </summary>
        protected virtual PedidoItemPostoMobile Build()
        {
            return new PedidoItemPostoMobile(AbastecimentoReferencia, Total, TabelaPrecoReferencia, VendedorReferencia);
        }

        public static PedidoItemPostoMobile Criar()
        {
            return new PedidoItemPostoMobile();
        }

        /// <summary>
        /// Each Com method sets the value on the receiver and then returns the object from Build.
        /// Chaining from the returned object carries every value set so far.
        /// </summary>
        public virtual PedidoItemPostoMobile ComAbastecimentoReferencia(string abastecimentoreferencia)
        {
            this.AbastecimentoReferencia = abastecimentoreferencia;
            return this.Build();
        }

        public virtual PedidoItemPostoMobile ComTotal(decimal total)
        {
            this.Total = total;
            return this.Build();
        }

        public virtual PedidoItemPostoMobile ComVendedorReferencia(ObjectId vendedorreferencia)
        {
            this.VendedorReferencia = vendedorreferencia;
            return this.Build();
        }

        public virtual PedidoItemPostoMobile ComTabelaPrecoReferencia(ObjectId tabelaPrecoReferencia)
        {
            this.TabelaPrecoReferencia = tabelaPrecoReferencia;
            return this.Build();
        }

        /// <summary>
        /// Fuel lines take no typed discount, so this is fixed at zero.
        /// </summary>
        public virtual decimal DescontoDigitado => decimal.Zero;

        /// <summary>
        /// The price table is matched by id within the supplied collection and is null when none
        /// matches. The product is found through the fueling record's product id and is null when
        /// it is not a ProdutoEmpresa.
        /// </summary>
        public virtual IPedidoItemMobile PreencherDependencias(PedidoMobile pedidoMobile, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa, IEnumerable<TabelaPreco> tabelasPreco)
        {
            this.TabelaPreco = tabelasPreco.FirstOrDefault(a => a.Id.Equals(this.TabelaPrecoReferencia));
            this.RegistroAbastecimento = pedidoMobile.AbastecimentoRepositoryRead.GetOneBy(x => x.Abastecimento.Id, this.AbastecimentoReferencia);
            this.ProdutoServicoEmpresa = pedidoMobile.ProdutoServicoEmpresaRepositoryRead.FindOne(EntityBaseSpecification<ProdutoServicoEmpresa>.PorId(this.RegistroAbastecimento.Abastecimento.IdProduto)) as ProdutoEmpresa;

            // The fiscal operation is looked up by a fixed CFOP rather than taken from the order.
            OperacaoFiscal = pedidoMobile.OperacaoFiscalRepositoryRead.FindOne(OperacaoFiscalSpecification.PorCfop(5656));

            HelperObject.ToDo<ProdutoEmpresa>(this.ProdutoServicoEmpresa, produtoEmpresa =>
            {
                if (!pedidoMobile.TributarComoNaoContribuinte)
                {
                    // Uses the client's state when the client's main address is a national address
                    // with a municipality. Otherwise it falls back to the company's main address.
                    var uf = HelperObject.To<EnderecoNacional>(pedidoMobile.Cliente.Carteira.EnderecoPrincipal)?.Municipio?.Uf ?? HelperObject.To<EnderecoNacional>(pedidoMobile.Empresa.Carteira.EnderecoPrincipal).Municipio.Uf;

                    this.Percentual = produtoEmpresa.TributacaoEstadual.ObterPercentual(uf, pedidoMobile.ClienteEstrangeiro, pedidoMobile.Cliente.Classificacao, true);

                }
                else
                {
                    this.Percentual = produtoEmpresa.TributacaoEstadual.ObterPercentualNaoContribuinte();

                }
            });

            // Runs even when the product is not a ProdutoEmpresa, because it takes the broader
            // ProdutoServicoEmpresa.
            this.PreencherPercentualReformaTributaria(pedidoMobile, this.ProdutoServicoEmpresa);

            return this;
        }

        /// <summary>
        /// Chooses the non-contributor rate or the state-based rate, using the same UF fallback as
        /// the state percentage.
        /// </summary>
        private void PreencherPercentualReformaTributaria(PedidoMobile pedidoMobile, ProdutoServicoEmpresa produtoServicoEmpresa)
        {
            PercentualReformaTributaria percentualReformaTributaria;

            if (pedidoMobile.TributarComoNaoContribuinte)
            {
                percentualReformaTributaria = (PercentualReformaTributaria)produtoServicoEmpresa.TributacaoIbsCbs.ObterPercentualNaoContribuinte();
            }
            else
            {
                var uf = HelperObject.To<EnderecoNacional>(pedidoMobile.Cliente.Carteira.EnderecoPrincipal)?.Municipio?.Uf ?? HelperObject.To<EnderecoNacional>(pedidoMobile.Empresa.Carteira.EnderecoPrincipal).Municipio.Uf;

                percentualReformaTributaria = (PercentualReformaTributaria)produtoServicoEmpresa.TributacaoIbsCbs.ObterPercentual(uf, pedidoMobile.ClienteEstrangeiro, pedidoMobile.Cliente.Classificacao, true);
            }

            // A null result leaves any previously assigned PercentualReformaTributaria unchanged.
            if (HelperObject.IsNotNull(percentualReformaTributaria))
            {
                this.PercentualReformaTributaria = percentualReformaTributaria;
            }
        }

        public virtual IItem CriarItem(PedidoMobile pedidoMobile, TipoMovimentacao tipoMovimentacao)
        {
            // Missing or zero litres become one, so the division for the unit price below can
            // never divide by zero.
            var litros = RegistroAbastecimento?.Abastecimento?.Litros ?? decimal.One;

            if (litros == decimal.Zero)
            {
                litros = decimal.One;
            }

            // The factory from the base class is tagged with the fueling reference before the
            // fuel-specific values are added.
            var factory = this.CriarItemFactory(pedidoMobile, tipoMovimentacao).SetarAbastecimentoReferencia(this.AbastecimentoReferencia);

            // Stock is created for the litre quantity. The unit price is the line total spread
            // over the litres: a total of 250 for 50 litres gives a unit price of 5. With litres
            // defaulted to one, the unit price equals the total.
            return factory
                .SetarEstoque(HelperObject.To<ProdutoEmpresa>(this.ProdutoServicoEmpresa)?.Estoque.Criar(litros))
                .SetarPrecoUnitario(this.Total / litros)
                .SetarNumeroBico(RegistroAbastecimento.Abastecimento.NumeroDoBicoNoSoftware)
                .SetarNumeroBomba(RegistroAbastecimento.Abastecimento.NumeroDaBomba)
                .SetarNumeroTanque(RegistroAbastecimento.Abastecimento.NumeroDoTanque)
                .SetarEncerranteInicial(RegistroAbastecimento.Abastecimento.EncerranteInicial)
                .SetarEncerranteFinal(RegistroAbastecimento.Abastecimento.EncerranteFinal)
                .SetarValorAbastecimetno(RegistroAbastecimento.Abastecimento.ValorTotal)
                .SetarTabelaPreco(TabelaPreco)
                .Criar();
        }

        /// <summary>
        /// Starts from the base line and overrides quantity and unit price with the values recorded
        /// by the pump. The tax is computed on the recorded litres, not on the defaulted litres
        /// used in CriarItem.
        /// </summary>
        public override DetDto CriarDetDto(PedidoMobile pedidoMobile, int numeroItem)
        {
            var detDto = base.CriarDetDto(pedidoMobile, numeroItem);

            detDto.Quantidade = this.RegistroAbastecimento.Abastecimento.Litros;
            detDto.PrecoUnitario = this.RegistroAbastecimento.Abastecimento.PrecoUnitario;
            detDto.Imposto = this.ObterImposto(this.RegistroAbastecimento.Abastecimento.Litros);

            return detDto;
        }
    }
}
