/*
 * Builds report data about products: active company products grouped by brand, completed
 * production orders with their outputs and consumed inputs, product–supplier relations with
 * supplier contact, price and stock details, and stock-moving movement items for profit reporting.
 * Each method composes a specification, queries one of the class's read repositories, and where
 * related entities are needed, loads them in one batch by id with GetIn and joins them in memory.
 * The two production reports run their query inside Task.Factory.StartNew and return the result
 * through the awaited task.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Mensagens;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class ProdutoServicoRelatorioAppService : IProdutoServicoRelatorioAppService
    {

        #region Listar Produtos Marca

        /// <summary>
        /// With a null or empty brand reference, every active product is listed. Otherwise the
        /// reference goes through ObjectId.Parse, so a value that is not a valid ObjectId string
        /// throws before any query runs. The result has one DTO per distinct brand id, not one per
        /// product.
        /// </summary>
        public IEnumerable<ProdutoMarcaDto> ObterListaProdutosPorMarca(string marcaReferencia, IUsuarioIdentity usuarioIdentity)
        {
            IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa;
            if (string.IsNullOrEmpty(marcaReferencia))
            {
                produtosServicosEmpresa = _produtoServicoEmpresaRepositoryRead.Find(
                    ProdutoServicoSpecifications.PorAtivoProduto(),
                    usuarioIdentity);
            }
            else
            {
                produtosServicosEmpresa = _produtoServicoEmpresaRepositoryRead.Find(
                new AndSpecification<ProdutoServico>(ProdutoServicoSpecifications.PorAtivoProduto(), ProdutoServicoSpecifications.AtivoPorMarca(ObjectId.Parse(marcaReferencia))),
                    usuarioIdentity);
            }
            // All brand ids are fetched in one lookup, including repeats and whatever
            // MarcaReferencia holds on products without a brand, instead of querying once per
            // group.
            var produtosServicosEmpresaMarcas = _marcaRepositoryRead.GetIn(x => x.Id, produtosServicosEmpresa.Select(x => x.MarcaReferencia).ToArray());

            // GroupBy keeps the order in which each brand first appears, so ten products spread
            // over three brands give three DTOs. The Select is deferred and is evaluated only when
            // the caller enumerates the result.
            return produtosServicosEmpresa
                    .GroupBy(x => x.MarcaReferencia)
                    .Select(agpMarca =>
                    {
                        // A brand id that has no loaded brand still yields a DTO, with a null
                        // MarcaDto.
                        var marca = produtosServicosEmpresaMarcas.FirstOrDefault(x => x.Id.Equals(agpMarca.Key));

                        return new ProdutoMarcaDto(
                            agpMarca.Key,
                            marca != null ? new MarcaDto(marca) : null);
                    });
        }

        #endregion

        #region relatório produção

        /// <summary>
        /// Only concluded production orders of the user's company are considered. When an order
        /// reference is given, it replaces the emission date range as the filter. The colaborador
        /// filter is added on top of either case.
        /// </summary>
        public async Task<IEnumerable<ItemProduzidoDto>> ObterItensProduzidos(DateTime dataInicial, DateTime dataFinal, string ordemProducaoReferencia, string colaborador, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var specification = OrdemProducaoSpecification
                        .PorSituacao(OrdemProducaoSpecification
                            .PorEmpresa(usuarioIdentity.IdEmpresa), eOrdemProducaoSituacao.Concluida);

               
                #region Por NumeroOrdemProducao ou pela data da emissão
                // A non-empty order reference matches that single order, and dataInicial and
                // dataFinal are then ignored.
                specification = !string.IsNullOrEmpty(ordemProducaoReferencia) ?
                    OrdemProducaoSpecification.PorId(specification, ordemProducaoReferencia) :
                    OrdemProducaoSpecification.PorDataHoraEmissao(specification, dataInicial, dataFinal);
                #endregion

                #region colaborador
                // Without a colaborador value, orders from every collaborator that match the
                // earlier filters are kept.
                if (!HelperString.IsNullOrEmpty(colaborador))
                {
                    specification = OrdemProducaoSpecification.PorColaborador(specification, colaborador);
                }
                #endregion

                var ordensProducao = _ordemProducaoRepositoryRead.Find(specification);

                // The Select is deferred, so the DTOs are built when the caller enumerates the
                // awaited result, not inside the started task. Each concluded order gives one row:
                // planned quantity from the order and produced quantity from its stock entry.
                var list = ordensProducao
                    .Select(x =>
                        new ItemProduzidoDto
                        {
                            NumeroOrdemProducao = x.Numero,
                            ProdutoCodigoInterno = HelperString.ToStringEmptyWhenNull(x.CodigoInterno),
                            ProdutoDescricao = HelperString.ToStringEmptyWhenNull(x.ProdutoDescricao),
                            QuantidadePrevista = x.Quantidade,
                            QuantidadeProduzida = x.Estoque.Quantidade,
                            UnidadeMedida = HelperString.ToStringEmptyWhenNull(x.UnidadeMedida),
                            InformacaoEstoqueProduzido = HelperString.ToStringEmptyWhenNull(x.ToTextRelatorio),
                            DataHoraInicioProducao = x.ObterDataInicio(),
                            DataHoraFimProducao = x.ObterDataFim(),
                            DuracaoString = HelperString.ToStringEmptyWhenNull(x.TempoProducaoString)
                        });
                return list;
            });
        }
        #endregion

        #region relatório consumo
        /// <summary>
        /// Always filters concluded orders of the user's company by emission date. It has no order
        /// or collaborator filter, and it returns one row per input item rather than one per order.
        /// </summary>
        public async Task<IEnumerable<InsumoConsumidoDto>> ObterItensConsumidos(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var specification = OrdemProducaoSpecification
                        .PorSituacao(OrdemProducaoSpecification
                            .PorDataHoraEmissao(OrdemProducaoSpecification
                                .PorEmpresa(usuarioIdentity.IdEmpresa), dataInicial, dataFinal), eOrdemProducaoSituacao.Concluida);

                var ordemProducaos = _ordemProducaoRepositoryRead.Find(specification);

                var list = new List<InsumoConsumidoDto>();

                foreach (var ordemProducao in ordemProducaos)
                {
                    // Items from every stage of the order are flattened into a single sequence, so
                    // an order with two stages of three items each contributes six rows.
                    var insumos = ordemProducao.Etapas.SelectMany(x => x.Itens);
                    // The list is filled eagerly inside the task, unlike the production report.
                    // QuantidadeUtilizada takes the item's stock quantity when Estoque is not null
                    // and otherwise falls back to the item's own Quantidade. The explicit cast
                    // throws if an item does not implement IItemEstoqueFisicoOrdemProducao.
                    list.AddRange(insumos.Select(x =>
                        new InsumoConsumidoDto
                        {
                            NumeroOrdemProducao = ordemProducao.Numero,
                            ProdutoCodigoInterno = HelperString.ToStringEmptyWhenNull(x.CodigoInterno),
                            ProdutoDescricao = x.ProdutoDescricao,
                            QuantidadeUtilizada = ((IItemEstoqueFisicoOrdemProducao)x).Estoque?.Quantidade ?? x.Quantidade,
                            UnidadeMedida = HelperString.ToStringEmptyWhenNull(x.UnidadeMedida),
                            InformacaoEstoqueUtilizado = x.ToTextRelatorio
                        }));
                }

                return list;
            });
        }

        #endregion

        #region produtos p/ fornecedor

        /// <summary>
        /// Lists every product–supplier relation, or only one supplier's relations when
        /// fornecedorReferencia is given, flattened with supplier contact data and the product's
        /// price and stock figures.
        /// </summary>
        public IEnumerable<ItemRelatorioProdutoPorFornecedor> ObterProdutosPorFornecedor(string fornecedorReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // Starts from a match-all specification so the supplier filter can be layered on it
            // only when a reference is present.
            var relacaoProdutoServicoSpecification = EntityBaseSpecification<ItemRelacaoProdutoServicoEmpresaFornecedor>.All();
            if (!string.IsNullOrEmpty(fornecedorReferencia))
            {
                relacaoProdutoServicoSpecification = ItemRelacaoProdutoServicoEmpresaFornecedorSpecification.PorFornecedor(relacaoProdutoServicoSpecification, fornecedorReferencia);
            }
            var itensRelacoesProdutoServicoEmpresaFornecedor = _relacaoProdutoServicoEmpresaFornecedorRead.Find(relacaoProdutoServicoSpecification);

            // Distinct supplier ids mean each person is loaded once, even when a supplier has many
            // related products.
            var pessoasIds = itensRelacoesProdutoServicoEmpresaFornecedor.Select(x => x.FornecedorReferencia).Distinct();
            var pessoas = _pessoaRepositoryRead.GetIn(x => x.Id, pessoasIds.ToArray());

            var produtosIds = itensRelacoesProdutoServicoEmpresaFornecedor.Select(x => x.ProdutoServicoEmpresaReferencia).Distinct();
            // Products are loaded with the user identity, so a relation whose product is not
            // returned by this lookup is skipped in the loop below.
            var produtos = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, produtosIds.ToArray(), usuarioIdentity);

            var list = new List<ItemRelatorioProdutoPorFornecedor>();
            foreach (var item in itensRelacoesProdutoServicoEmpresaFornecedor)
            {
                // Any exception while mapping a relation is caught and discarded. That relation is
                // left out of the report and the loop moves on to the next one.
                try
                {
                    var produto = produtos.FirstOrDefault(x => x.Id.Equals(item.ProdutoServicoEmpresaReferencia));
                    var fornecedor = pessoas.FirstOrDefault(x => x.Id.Equals(item.FornecedorReferencia));
                    // Relations whose product or supplier was not found in the batch lookups
                    // produce no row.
                    if (produto == null || fornecedor == null) continue;

                    // Criar receives the loaded people and products, but empty conversion factors
                    // and fiscal operations, since the report uses neither.
                    var itemCriado = item.Criar(pessoas, produtos, Enumerable.Empty<FatorConversao>(), Enumerable.Empty<OperacaoFiscal>());

                    // Where HelperObject.To gives null, DataUltimaCompra falls back to
                    // DateTime.MinValue and the average cost and balance fall back to 0. Text
                    // fields become empty strings instead of null.
                    list.Add(new ItemRelatorioProdutoPorFornecedor
                    {
                        Fornecedor = HelperString.ToStringEmptyWhenNull(itemCriado.Fornecedor.Nome),
                        FornecedorCnpj = HelperString.ToStringEmptyWhenNull(itemCriado.Fornecedor?.CpfCnpjFormatado),
                        FornecedorEndereco = itemCriado.Fornecedor?.ObterEndereco() ?? string.Empty,
                        FornecedorEmailPrincipal = itemCriado.Fornecedor.Carteira?.EmailPrincipal?.Endereco ?? string.Empty,
                        FornecedorTelefonePrincipal = itemCriado.Fornecedor.Carteira?.TelefonePrincipal?.ToText ?? string.Empty,
                        ProdutoEmpresa = HelperString.ToStringEmptyWhenNull(itemCriado.ProdutoServicoEmpresa.ProdutoServico.Descricao).RemoverCaracteresNaoImprimiveis(),
                        CodigoInterno = HelperString.ToStringEmptyWhenNull(itemCriado.ProdutoServicoEmpresa.ProdutoServico.CodigoInterno),
                        CodigoFornecedor = HelperString.ToStringEmptyWhenNull(itemCriado.CodigoFornecedor),
                        DataUltimaCompra = HelperObject.To<ProdutoEmpresa>(itemCriado.ProdutoServicoEmpresa)?.Estoque.DataUltimaCompra ?? DateTime.MinValue,
                        PrecoVenda = itemCriado.ProdutoServicoEmpresa.Preco.PrecoVendaVigente,
                        CodigoBarras = HelperString.ToStringEmptyWhenNull(HelperObject.To<ProdutoEmpresa>(itemCriado.ProdutoServicoEmpresa)?.Produto.CodigoBarras),
                        PrecoCusto = itemCriado.ProdutoServicoEmpresa.Preco.Custo.Valor,
                        PrecoCustoMedio = HelperObject.To<ProdutoEmpresa>(itemCriado.ProdutoServicoEmpresa)?.Estoque.ValorCustoMedio ?? 0,
                        QuantidadeSaldo = HelperObject.To<ProdutoEmpresa>(itemCriado.ProdutoServicoEmpresa)?.Estoque.QuantidadeSaldo ?? 0
                    });
                }
                catch (Exception)
                {
                }

            }

            return list;
        }
        #endregion

        /// <summary>
        /// With consolidado true, active movements of every company are read. Otherwise only the
        /// user's company is read. Both cases are then restricted to concluded movements within the
        /// emission date range.
        /// </summary>
        public IEnumerable<LucroMovimentacaoProdutoDto> ObterLucroMovimentacaoPorProduto(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity, bool consolidado)
        {
            var specification = MovimentacaoSpecification.PorDataEmissao(
                MovimentacaoSpecification.PorSituacaoConcluido(consolidado ?
                    EntitySpecification<Movimentacao>.Ativo() :
                    EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)), dataInicial, dataFinal);

            // Only items that are IItemDocumentoFiscalProduto and whose fiscal operation moves
            // stock are passed on. ToList materialises them before LucroMovimentacaoProduto is
            // built, so the repository query runs here and not when the projection is enumerated.
            return LucroMovimentacaoProdutoProjection.ProjectedAsCollectionDto(
                            new LucroMovimentacaoProduto(
                            _movimentacaoRepositoryRead
                                .Find(specification)
                                .SelectMany(x => x.Itens.OfType<IItemDocumentoFiscalProduto>()
                                    .Where(y => y.OperacaoFiscal.MovimentaEstoque))
                                .ToList())
                         );
        }
    }
}
