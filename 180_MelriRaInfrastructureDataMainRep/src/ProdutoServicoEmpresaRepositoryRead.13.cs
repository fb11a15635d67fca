/*
 * Builds a paged list of product and service summaries for the caller's company from MongoDB. All
 * of the company's ProdutoServicoEmpresa records are loaded, and their references are collected
 * into id lists. Each referenced collection is then read in one query and indexed by id in a
 * dictionary. Those dictionaries and a subgroup-to-group-description lookup go to
 * ProdutoServicoResumoFactory for each record. Paging happens only at the end, in memory, after
 * the mapping.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Data.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryRead
    {
        /// <summary>
        /// pagina is 1-based and counts pages of non-null summaries; quantidadePorPagina is the
        /// page size.
        /// </summary>
        public IEnumerable<ProdutoServicoResumoDto> ObterProdutosServicosResumo(int pagina, int quantidadePorPagina, Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity)
        {
            // ObjectId.Parse throws if IdEmpresa is not a valid ObjectId string, so an invalid
            // identity fails before any query runs.
            var empresaId = ObjectId.Parse(usuarioIdentity.IdEmpresa);

            var lazyProdutosServicos = Collection
                .AsQueryable()
                .Where(p => p.EmpresaReferencia == empresaId);

            // Every record of the company is materialized here, not just one page, because paging
            // is applied after mapping.
            var produtosServicos = lazyProdutosServicos.ToList();
            // With no records, the method returns before any of the related collections are
            // queried.
            if (!produtosServicos.Any())
                return Enumerable.Empty<ProdutoServicoResumoDto>();

            // Distinct keeps each id once in the list that the server-side Contains filter
            // receives.
            var produtosServicoIds = produtosServicos.Select(p => p.ProdutoServicoReferencia).Distinct().ToList();
            var precoIds = produtosServicos.Select(p => p.PrecoReferencia).Distinct().ToList();
            // The Contains filter runs on the server, and ToDictionary keys the results by
            // document Id so the factory can look them up directly.
            var produtosServico = GetCollection<ProdutoServico>()
                .AsQueryable()
                .Where(p => produtosServicoIds.Contains(p.Id))
                .ToList()
                .ToDictionary(p => p.Id, p => p);
            var precos = GetCollection<Preco>()
                .AsQueryable()
                .Where(p => precoIds.Contains(p.Id))
                .ToList()
                .ToDictionary(p => p.Id, p => p);
            // Null subgroup references are dropped here, so they never reach the Contains filter.
            var subGrupoIds = produtosServico.Values
                .Where(p => p.SubGrupoReferencia != null)
                .Select(p => p.SubGrupoReferencia).Distinct().ToList();
            var subGrupos = GetCollection<SubGrupo>()
                .AsQueryable()
                .Where(s => subGrupoIds.Contains(s.Id))
                .ToList()
                .ToDictionary(s => s.Id, s => s);

            // Selects every group that holds at least one of the collected subgroups.
            var grupos = GetCollection<Grupo>()
                .AsQueryable()
                .Where(g => g.SubGruposReferencia.Any(s => subGrupoIds.Contains(s)))
                .ToList();

            // Maps each subgroup id to its group's Descricao. It covers all subgroups of the
            // matched groups, including ones no record uses. If one subgroup id appears in two
            // matched groups, ToDictionary throws.
            var grupoLookup = grupos.SelectMany(g => g.SubGruposReferencia, (g, s) => new
            {
                s,
                g.Descricao
            }).ToDictionary(x => x.s, x => x.Descricao);

            // Only ProdutoEmpresa records carry a stock reference; OfType skips services.
            var estoqueIds = produtosServicos.OfType<ProdutoEmpresa>()
                .Where(p => p.EstoqueReferencia != null)
                .Select(p => p.EstoqueReferencia).Distinct().ToList();

            var estoques = GetCollection<Estoque>()
                .AsQueryable()
                .Where(e => estoqueIds.Contains(e.Id))
                .ToList()
                .ToDictionary(e => e.Id, e => e);

            var tributacaoEstadualIds = produtosServicos.OfType<ProdutoEmpresa>()
                .Where(p => p.TributacaoEstadualReferencia != null)
                .Select(p => p.TributacaoEstadualReferencia).Distinct().ToList();

            var tributacoesEstaduais = GetCollection<TributacaoEstadual>()
                .AsQueryable()
                .Where(t => tributacaoEstadualIds.Contains(t.Id))
                .ToList()
                .ToDictionary(t => t.Id, t => t);


            // Unlike the state and federal taxes, IBS/CBS references are taken from every record,
            // products and services alike.
            var tributacaoIbsCbsIds = produtosServicos
                .Where(p => p.TributacaoIbsCbsReferencia != null)
                .Select(p => p.TributacaoIbsCbsReferencia).Distinct().ToList();

            var tributacoesIbsCbs = GetCollection<TributacaoIbsCbs>()
                .AsQueryable()
                .Where(t => tributacaoIbsCbsIds.Contains(t.Id))
                .ToList()
                .ToDictionary(t => t.Id, t => t);

            var tributacaoFederalIds = produtosServicos.OfType<ProdutoEmpresa>()
                .Where(p => p.TributacaoFederalReferencia != null)
                .Select(p => p.TributacaoFederalReferencia).Distinct().ToList();

            var tributacoesFederais = GetCollection<TributacaoFederal>()
                .AsQueryable()
                .Where(t => tributacaoFederalIds.Contains(t.Id))
                .ToList()
                .ToDictionary(t => t.Id, t => t);

            // Municipal taxation is collected only from ServicoEmpresa records.
            var tributacaoMunicipalIds = produtosServicos.OfType<ServicoEmpresa>()
                  .Where(p => p.TributacaoMunicipalReferencia != null)
                  .Select(p => p.TributacaoMunicipalReferencia).Distinct().ToList();

            var tributacoesMunicipais = GetCollection<TributacaoMunicipal>()
                .AsQueryable()
                .Where(t => tributacaoMunicipalIds.Contains(t.Id))
                .ToList()
                .ToDictionary(t => t.Id, t => t);

            // Records the factory maps to null are removed before paging. For example, pagina 3
            // with quantidadePorPagina 20 skips 40 summaries and takes up to 20. A pagina of 0 or
            // less gives a negative Skip count, which skips nothing.
            return produtosServicos.Select(a => ProdutoServicoResumoFactory.ObterProdutosServicosResumo(a, produtosServico, precos, grupoLookup, estoques, tributacoesEstaduais, tributacoesIbsCbs, tributacoesFederais, tributacoesMunicipais)).Where(x => x != null).Skip((pagina - 1) * quantidadePorPagina).Take(quantidadePorPagina).ToList();
        }
    }
}
