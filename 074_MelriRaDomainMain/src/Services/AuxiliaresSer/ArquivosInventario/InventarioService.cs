/*
 * Builds stock inventory snapshots for one company at one or more dates. The dates are moved to
 * the end of the day and deduplicated. Products are read once, up to the latest date. Stock
 * quantities and values to record are then fetched in batches of 1000 and grouped by date,
 * together with the state and federal taxation records those products reference. Each date then
 * gets its own Inventario, whose items InventarioItemBuilder assembles from that date's slices.
 * The single-date entry point delegates to the multi-date one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario
{
    [DoNotVirtualize]
    public class InventarioService : IInventarioService
    {
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IEstoqueQuantidadeRepositoryRead _estoqueQuantidadeRepositoryRead;
        private readonly IRepositoryRead<TributacaoEstadual> _tributacaoEstadualRepositoryRead;
        private readonly ITributacaoFederalRepositoryRead _tributacaoFederalRepositoryRead;

        /// <summary>
        /// The four read repositories are kept in fields and shared by every call. The service
        /// itself holds no per-call state.
        /// </summary>
        public InventarioService(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
                                 IEstoqueQuantidadeRepositoryRead estoqueQuantidadeRepositoryRead,
                                 IRepositoryRead<TributacaoEstadual> tributacaoEstadualRepositoryRead,
                                 ITributacaoFederalRepositoryRead tributacaoFederalRepositoryRead)
        {
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _estoqueQuantidadeRepositoryRead = estoqueQuantidadeRepositoryRead;
            _tributacaoEstadualRepositoryRead = tributacaoEstadualRepositoryRead;
            _tributacaoFederalRepositoryRead = tributacaoFederalRepositoryRead;
        }

        public Inventario GerarArquivoInventario(ParametrosArquivoInventario parametros, ObjectId empresaReferencia)
        {
            // A one-element date list yields exactly one normalized date, so Single always finds
            // one Inventario here.
            return GerarArquivosInventario(parametros, empresaReferencia, new[] { parametros.Data }).Single();
        }

        public IList<Inventario> GerarArquivosInventario(ParametrosArquivoInventario parametros, ObjectId empresaReferencia, IEnumerable<DateTime> datas)
        {
            // Dates that fall on the same day collapse into one entry, so the result can be
            // shorter than datas. These normalized values are the keys of both dictionaries used
            // below. An empty datas makes Max throw.
            var datasSemHoras = datas.Select(data => HelperDate.ToFinalDia(data)).Distinct().ToList();
            var dataMaxima = datasSemHoras.Max();

            // One query covers all dates because its inclusion filter uses the latest date. Only
            // ProdutoEmpresa instances are kept from the results.
            var produtosEmpresa = _produtoServicoEmpresaRepositoryRead.Find(ObterSpecificationProdutos(parametros, dataMaxima), empresaReferencia).OfType<ProdutoEmpresa>().ToListEmptyWhenNull();

            // Quantities and values to record are fetched once for every product and date, then
            // looked up per date inside the Select.
            var quantidadesMovimentadas = ObterQuantidadesMovimentadas(produtosEmpresa.Select(x => x.EstoqueReferencia).ToList(), datasSemHoras);
            var valoresEscriturar = ObterValoresEscriturar(produtosEmpresa, datasSemHoras, parametros.ValorEscriturar);

            var tributacoesEstadual = _tributacaoEstadualRepositoryRead.GetIn(x => x.Id, produtosEmpresa.Select(x => x.TributacaoEstadualReferencia)).ToListEmptyWhenNull();
            var tributacoesFederal = _tributacaoFederalRepositoryRead.GetIn(x => x.Id, produtosEmpresa.Select(x => x.TributacaoFederalReferencia)).ToListEmptyWhenNull();

            return datasSemHoras.Select(data =>
            {
                // An ObjectId built from a time carries that timestamp, and ObjectIds order by
                // timestamp first. Comparing a reference against it therefore approximates
                // "created no later than this date".
                var idData = ObjectId.GenerateNewId(HelperDate.ToFinalDia(data));

                // The latest date needs no filter because the query already limited inclusion to
                // it. Earlier dates drop products whose referenced item's id is newer than that
                // date.
                var produtos = data == dataMaxima
                                    ? produtosEmpresa
                                    : produtosEmpresa.Where(x => x.ProdutoServicoReferencia <= idData).ToList();

                return Inventario.Criar()
                    .ComData(data)
                    .ComItens(InventarioItemBuilder.Init(produtos, quantidadesMovimentadas[data], tributacoesEstadual, tributacoesFederal, valoresEscriturar[data])
                                                   .ComGerarSomenteSubstituicaoTributaria(parametros.TipoTributacao)
                                                   .ComQuantidadeZeradaOuNegativa(parametros.GerarEstoqueZeradoOuNegativo));
            }).ToList();
        }

        /// <summary>
        /// Combines an inclusion date no later than dataMaxima, optionally restricted to active
        /// products, with exclusion of four item types. The result omits use-and-consumption items,
        /// fixed assets, other inputs and "other".
        /// </summary>
        private static ISpecification<ProdutoServico> ObterSpecificationProdutos(ParametrosArquivoInventario parametros, DateTime dataMaxima)
        {
            ISpecification<ProdutoServico> specification = parametros.MostrarSomenteProdutosAtivos
                ? ProdutoServicoSpecifications.PorDataInclusaoMenorIgual(ProdutoServicoSpecifications.Ativo(), dataMaxima)
                : ProdutoServicoSpecifications.PorDataInclusaoMenorIgual(dataMaxima);

            specification = ProdutoServicoSpecifications.PorTipoItemDiferente(specification, TiposProdutosServicos.UsoConsumo);
            specification = ProdutoServicoSpecifications.PorTipoItemDiferente(specification, TiposProdutosServicos.AtivoImobilizado);
            specification = ProdutoServicoSpecifications.PorTipoItemDiferente(specification, TiposProdutosServicos.OutrosInsumos);
            specification = ProdutoServicoSpecifications.PorTipoItemDiferente(specification, TiposProdutosServicos.Outros);

            return specification;
        }

        /// <summary>
        /// Queries in chunks of 1000 stock references and appends each chunk's per-date results
        /// into one list per date. For example, 2500 references make three calls of 1000, 1000 and
        /// 500. An empty list makes no call and returns empty lists for each date.
        /// </summary>
        private IDictionary<DateTime, List<EstoqueQuantidadeMovimentada>> ObterQuantidadesMovimentadas(IList<ObjectId> estoquesReferencia, IList<DateTime> datas)
        {
            var retorno = datas.ToDictionary(data => data, data => new List<EstoqueQuantidadeMovimentada>());

            for (var i = 0; i < estoquesReferencia.Count; i += 1000)
            {
                var quantidadesMovimentadas = _estoqueQuantidadeRepositoryRead.ObterQuantidadesMovimentadas(estoquesReferencia.Skip(i).Take(1000).ToList(), datas);

                foreach (var data in datas)
                    retorno[data].AddRange(quantidadesMovimentadas[data]);
            }

            return retorno;
        }

        /// <summary>
        /// Uses the same 1000-item batching as the quantity lookup, but over products, passing the
        /// chosen valuation basis through to the repository.
        /// </summary>
        private IDictionary<DateTime, List<EstoqueValorEscriturarInventario>> ObterValoresEscriturar(IList<ProdutoEmpresa> produtosEmpresa, IList<DateTime> datas, ValorEscriturarInventario valorEscriturar)
        {
            var retorno = datas.ToDictionary(data => data, data => new List<EstoqueValorEscriturarInventario>());

            for (var i = 0; i < produtosEmpresa.Count; i += 1000)
            {
                var valores = _estoqueQuantidadeRepositoryRead.ObterValoresEscriturarInventario(produtosEmpresa.Skip(i).Take(1000).ToList(), datas, valorEscriturar);

                foreach (var data in datas)
                    retorno[data].AddRange(valores[data]);
            }

            return retorno;
        }
    }
}
