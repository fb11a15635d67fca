/*
 * Builds read-only physical-stock reports for a company by combining several read repositories and
 * turning their results into DTOs through projections. Each report method first assembles a
 * specification, or a chain of specifications where each wraps the previous one. It then queries
 * the repositories and hands the entities to domain factory methods such as
 * ProdutoEstoqueFisico.Criar before projecting. The two product reports group stock quantities by
 * product reference, so each product yields one entry. The history report also loads the
 * movements, production orders and internal movements referenced by the matching quantity items.
 * No state is kept between calls beyond the injected repositories.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.IndustriasProjection.EstoquesFisico;
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class EstoqueFisicoRelatorioAppService : IEstoqueFisicoRelatorioAppService
    {
        /// <summary>
        /// Every report uses this repository: it loads quantities with their product filled in and
        /// internal movements with their data filled in.
        /// </summary>
        private readonly IEstoqueFisicoQuantidadeRepositoryRead _estoqueFisicoQuantidadeRepositoryRead;
        private readonly IRepositoryRead<EstoqueFisico> _estoqueFisicoRepositoryRead;
        private readonly IRepositoryRead<EstoqueFisicoQuantidadeItem> _estoqueFisicoQuantidadeItemRepositoryRead;
        private readonly IRepositoryRead<Movimentacao> _movimentacaoRepositoryRead;
        private readonly IRepositoryRead<OrdemProducao> _ordemProducaoRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;

        public EstoqueFisicoRelatorioAppService(IEstoqueFisicoQuantidadeRepositoryRead estoqueFisicoQuantidadeRepositoryRead,
            IRepositoryRead<EstoqueFisico> estoqueFisicoRepositoryRead,
            IRepositoryRead<EstoqueFisicoQuantidadeItem> estoqueFisicoQuantidadeItemRepositoryRead,
            IRepositoryRead<Movimentacao> movimentacaoRepositoryRead,
            IRepositoryRead<OrdemProducao> ordemProducaoRepositoryRead,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead)
        {
            _estoqueFisicoQuantidadeRepositoryRead = estoqueFisicoQuantidadeRepositoryRead;
            _estoqueFisicoRepositoryRead = estoqueFisicoRepositoryRead;
            _estoqueFisicoQuantidadeItemRepositoryRead = estoqueFisicoQuantidadeItemRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _ordemProducaoRepositoryRead = ordemProducaoRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
        }

        public IEnumerable<ProdutoEstoqueFisicoDto> ObterProdutosPorEstoqueFisico(string estoqueFisicoReferencia, string empresaReferencia)
        {
            // Holds the ObjectIds of the physical stocks whose quantities are reported: either one
            // parsed reference or the ids of each stock returned for the company.
            List<ObjectId> referencias = new List<ObjectId>();

            // With no stock reference, the report covers every stock found by the company
            // specification instead of a single stock.
            if (string.IsNullOrEmpty(estoqueFisicoReferencia))
            {
                IEnumerable<EstoqueFisico> estoqueFisicoEmpresa = _estoqueFisicoRepositoryRead.Find(EntityEmpresaSpecification<EstoqueFisico>.AtivoPorEmpresa(empresaReferencia));
                referencias.AddRange(estoqueFisicoEmpresa.Select(x => x.Id));                
            }
            else
            {
                referencias.Add(HelperObjectId.TryParseReferencia(estoqueFisicoReferencia));
            }

            // Quantities from all selected stocks are grouped by ProdutoReferencia, so a product
            // held in two stocks becomes one ProdutoEstoqueFisico built from both quantity
            // records, and each of these is projected to a DTO.
            return EstoqueFisicoProjection.ProjectedAsCollectionDto(
                _estoqueFisicoQuantidadeRepositoryRead.ObterEstoqueFisicoQuantidadeComProdutoPreenchido(
                    EstoqueFisicoQuantidadeSpecification.PorEstoqueFisicoReferencia(referencias)).GroupBy(x => x.ProdutoReferencia).Select(grupoProduto => ProdutoEstoqueFisico.Criar(grupoProduto.Select(x => x))).ToListEmptyWhenNull());
        }

        /// <summary>
        /// Returns the same per-product shape as the stock report, but each product is built
        /// together with the quantity items matching the period and history type and the documents
        /// those items point to.
        /// </summary>
        public IEnumerable<ProdutoEstoqueFisicoDto> ObterHistoricoProdutoPorEstoqueFisico(string produtoReferencia, DateTime dataInicial, DateTime dataFinal, int tipoHistoricoEstoqueFisico, string empresaReferencia)
        {
            ISpecification<ProdutoServicoEmpresa> consultaProdutosEmpresa = EntityBaseEmpresaSpecification<ProdutoServicoEmpresa>.PorEmpresa(empresaReferencia);

            // An empty product reference keeps the query at company level, so the history covers
            // all of the company's products and services.
            if (!string.IsNullOrEmpty(produtoReferencia))
            {
                consultaProdutosEmpresa = ProdutoServicoEmpresaSpecifications.PorProdutosServicosReferencia(consultaProdutosEmpresa, produtoReferencia);
            }

            var estoques = _produtoServicoEmpresaRepositoryRead.Find(consultaProdutosEmpresa);

            // Only entries that are ProdutoEmpresa carry an EstoqueReferencia, and OfType skips
            // the other ProdutoServicoEmpresa entries. The item specification is layered: stock
            // references first, then the period, then the history type.
            var estoquesQuantidadesItem = _estoqueFisicoQuantidadeItemRepositoryRead.Find(
                EstoqueFisicoQuantidadeItemSpecification.PorTipoHistoricoEstoqueFisico(
                    EstoqueFisicoQuantidadeItemSpecification.PorPeriodo(
                        EstoqueFisicoQuantidadeItemSpecification.PorEstoqueReferencia(estoques.OfType<ProdutoEmpresa>().Select(x => x.EstoqueReferencia).ToArray()), dataInicial, dataFinal), tipoHistoricoEstoqueFisico));

            // Each item may point to a movement, a production order or an internal movement;
            // default or empty ids are dropped so only real references are looked up.
            var referenciasMovimentacoes = estoquesQuantidadesItem.Select(x => x.MovimentacaoReferencia).Where(x => !HelperObjectId.IsDefaultOrEmpty(x)).ToListEmptyWhenNull();
            var referenciasOrdensProducao = estoquesQuantidadesItem.Select(x => x.OrdemProducaoReferencia).Where(x => !HelperObjectId.IsDefaultOrEmpty(x)).ToListEmptyWhenNull();
            var referenciasMovimentacoesInternas = estoquesQuantidadesItem.Select(x => x.MovimentacaoInternaReferencia).Where(x => !HelperObjectId.IsDefaultOrEmpty(x)).ToListEmptyWhenNull();
            // GetIn is called only when there is at least one reference; otherwise an empty
            // sequence is used and no query is made.
            IEnumerable<Movimentacao> movimentacoes = referenciasMovimentacoes.Any() ? _movimentacaoRepositoryRead.GetIn(x => x.Id, referenciasMovimentacoes) : Enumerable.Empty<Movimentacao>();
            IEnumerable<OrdemProducao> ordensProducao = referenciasOrdensProducao.Any() ? _ordemProducaoRepositoryRead.GetIn(x => x.Id, referenciasOrdensProducao) : Enumerable.Empty<OrdemProducao>();
            // Unlike the two queries above, internal movements are queried even when the reference
            // list is empty.
            IEnumerable<EstoqueFisicoMovimentacaoInterna> movimentacoesInternas = _estoqueFisicoQuantidadeRepositoryRead.ObterMovimentacaoInternaEstoqueFisicoPreenchido(
                EstoqueFisicoMovimentacaoInternaSpecification.PorId(referenciasMovimentacoesInternas));

            // Quantities here are selected by the product references of all company entries, not
            // by stock, and every product group receives the same full item, movement, order and
            // internal-movement collections.
            return EstoqueFisicoProjection.ProjectedAsCollectionDto(
                _estoqueFisicoQuantidadeRepositoryRead.ObterEstoqueFisicoQuantidadeComProdutoPreenchido(EstoqueFisicoQuantidadeSpecification.PorProdutoReferencia(estoques.Select(x => x.ProdutoServicoReferencia).ToListEmptyWhenNull()))           
                                                        .GroupBy(x => x.ProdutoReferencia)
                                                        .Select(grupoProduto => ProdutoEstoqueFisico.Criar(grupoProduto.Select(x => x), estoquesQuantidadesItem, movimentacoes, ordensProducao, movimentacoesInternas))
                                                        .ToListEmptyWhenNull());
        }

        /// <summary>
        /// Lists internal stock movements, with the given stock acting as either origin or
        /// destination depending on estoqueFisicoOrigem.
        /// </summary>
        public IEnumerable<EstoqueFisicoMovimentacaoInternaRelatorioDto> ObterMovimentacoesInternas(string produtoReferencia, string estoqueFisicoReferencia, bool estoqueFisicoOrigem, DateTime dataInicial, DateTime dataFinal, string empresaReferencia)
        {
            // Each specification wraps the previous one: company, then period, then product, then
            // origin, then destination. The flag routes estoqueFisicoReferencia to one side and
            // string.Empty to the other. For example, estoqueFisicoOrigem true with reference R
            // gives origin R and destination string.Empty, while false gives origin string.Empty
            // and destination R.
            ISpecification<EstoqueFisicoMovimentacaoInterna> specification =
                    EstoqueFisicoMovimentacaoInternaSpecification.PorEstoqueFisicoDestinoReferencia(
                        EstoqueFisicoMovimentacaoInternaSpecification.PorEstoqueFisicoOrigemReferencia(
                            EstoqueFisicoMovimentacaoInternaSpecification.PorProdutoReferencia(
                                EstoqueFisicoMovimentacaoInternaSpecification.PorPeriodo(
                                    EntityBaseEmpresaSpecification<EstoqueFisicoMovimentacaoInterna>.PorEmpresa(empresaReferencia),
                                    dataInicial,
                                    dataFinal),
                                produtoReferencia),
                            estoqueFisicoOrigem ? estoqueFisicoReferencia : string.Empty),
                        estoqueFisicoOrigem ? string.Empty : estoqueFisicoReferencia);

            // The loaded movements go to EstoqueFisicoMovimentacaoInternaRelatorio.Criar along
            // with the original product, stock and direction arguments before being projected to
            // report DTOs.
            return EstoqueFisicoMovimentacaoInternaRelatorioDtoProjection.ProjectedAsCollectionDto(
                        EstoqueFisicoMovimentacaoInternaRelatorio.Criar(
                            _estoqueFisicoQuantidadeRepositoryRead.ObterMovimentacaoInternaEstoqueFisicoPreenchido(specification),
                            produtoReferencia,
                            estoqueFisicoReferencia,
                            estoqueFisicoOrigem));
        }
    }
}
