/*
 * Builds summary records of the products and services of one user's company. Each matching item is
 * combined with its catalog entry, price, stock, subgroup, and state, federal, municipal and
 * IBS/CBS tax records. Every source collection is enumerated into memory, so filtering and
 * matching run as LINQ to Objects joins in the application. Stock is prepared first as a list
 * keyed by item id. A single query then joins everything and passes each combination to the
 * catalog entry's ObterProdutoServicoResumoDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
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
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Linq;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryRead
    {
        /// <summary>
        /// Returns a list that is already materialized. An item is kept only when its Tipo and
        /// Ativo equal the arguments and its UsuarioEmpresaReferencia equals the identity's, so an
        /// identity whose company has no such items yields an empty list.
        /// </summary>
        public IEnumerable<ProdutoServicoResumoDto> ObterProdutosServicosResumo(int tipo, bool ativo, IUsuarioIdentity usuarioIdentity)
        {
            var tipoFixo = tipo;
            var ativoFixo = ativo;
            var usuarioIdentityFixo = usuarioIdentity;
            
            // This sequence is lazy and is not stored. The stock join below and the final query
            // each enumerate it separately, and each enumeration reads the collection again.
            var produtoServicosEmpresa = Collection.AsQueryable().AsEnumerable().Where(p => p.Tipo == tipoFixo && p.Ativo == ativoFixo && p.UsuarioEmpresaReferencia == usuarioIdentityFixo.UsuarioEmpresaReferencia);

            // These tax sequences are left-joined below, so an item whose tax reference matches
            // nothing still appears, with a null tax record.
            var collectionTributacoesEstadual = GetCollection<TributacaoEstadual>().AsQueryable().AsEnumerable();
            var collectionTributacoesEstadualIbsCbs = GetCollection<TributacaoIbsCbs>().AsQueryable().AsEnumerable();
            var collectionTributacoesFederal = GetCollection<TributacaoFederal>().AsQueryable().AsEnumerable();
            var collectionTribuacoesMunicipal =  GetCollection<TributacaoMunicipal>().AsQueryable().AsEnumerable();
            
            // Only ProdutoEmpresa items reach this inner join, matched by their EstoqueReferencia
            // to a stock Id. Services, and products without a matching stock record, get no entry
            // here. ToList runs the join once, so the group join below reuses the same list.
            var collectionEstoques =
                GetCollection<Estoque>().AsQueryable().AsEnumerable()
                .Join(produtoServicosEmpresa.OfType<ProdutoEmpresa>(),
                    estoque => estoque.Id, produtoEmpresa => produtoEmpresa.EstoqueReferencia,
                    (estoque, produtoEmpresa) => new 
                    {
                        ProdutoServicoEmpresaReferencia = produtoEmpresa.Id,
                        quantidade = estoque.Quantidade,
                        quantidadeMaxima = estoque.QuantidadeMaxima,
                        quantidadeMinima = estoque.QuantidadeMinima,
                        dataUltimaCompra = estoque.DataUltimaCompra,
                        dataUltimaVenda = estoque.DataUltimaVenda,
                        quantidadeSaldo = estoque.QuantidadeSaldo,
                        totalCompra = estoque.TotalCompra,
                        quantidadeCompra = estoque.QuantidadeCompra,
                        informacaoEstoqueVendido = estoque.InformacaoEstoqueVendido
                    }).ToList();

            // Catalog entries supply the SubGrupoReferencia for the subgroup join and the object
            // whose ObterProdutoServicoResumoDto builds each record.
            var collectionProdutoServico =  GetCollection<ProdutoServico>().AsQueryable().AsEnumerable();
            var collectionGrupos = GetCollection<Grupo>().AsQueryable().AsEnumerable();
            var collectionSubGrupos = GetCollection<SubGrupo>().AsQueryable().AsEnumerable();
            var collectionPrecos = GetCollection<Preco>().AsQueryable().AsEnumerable();
            var collectionAmbientesProducao = GetCollection<Impressora>().AsQueryable().AsEnumerable();

            // The catalog entry and price are inner joins, so an item whose
            // ProdutoServicoReferencia or PrecoReferencia matches nothing is dropped. An item that
            // matches several records yields one row per match. Stock, subgroup and taxes are
            // group joins flattened with DefaultIfEmpty, so a missing match gives null. When a ?.
            // after HelperObject.To produces a null key, the group join finds no match either. For
            // an item with no stock entry, such as a service, the call receives 0 for every
            // quantity and total, new DateTime() for both dates, and an empty string for the
            // sold-stock information.
            return
            (
                from produtoServicoEmpresa in produtoServicosEmpresa
                join produtoServico in collectionProdutoServico on produtoServicoEmpresa.ProdutoServicoReferencia equals produtoServico.Id
                join precoJoin in collectionPrecos on produtoServicoEmpresa.PrecoReferencia equals precoJoin.Id
                join collectionEstoque in collectionEstoques on produtoServicoEmpresa.Id equals collectionEstoque.ProdutoServicoEmpresaReferencia into joinEstoque
                from estoque in joinEstoque.DefaultIfEmpty()
                join subGrupoJoin in collectionSubGrupos on produtoServico.SubGrupoReferencia equals subGrupoJoin.Id into joinSubGrupo
                from subGrupo in joinSubGrupo.DefaultIfEmpty()
                join tributacaoEstadual in collectionTributacoesEstadual on HelperObject.To<ProdutoEmpresa>(produtoServicoEmpresa)?.TributacaoEstadualReferencia equals tributacaoEstadual.Id into joinTributacaoEstadual
                from tributacaoEstadual in joinTributacaoEstadual.DefaultIfEmpty()
                join tributacaoIbsCbs in collectionTributacoesEstadualIbsCbs on HelperObject.To<ProdutoServicoEmpresa>(produtoServicoEmpresa)?.TributacaoIbsCbsReferencia equals tributacaoIbsCbs.Id into joinTributacaoEstadualIbsCbs
                from tributacaoIbsCbs in joinTributacaoEstadualIbsCbs.DefaultIfEmpty()
                join tributacaoFederal in collectionTributacoesFederal on HelperObject.To<ProdutoEmpresa>(produtoServicoEmpresa)?.TributacaoFederalReferencia equals tributacaoFederal.Id into joinTributacaoFederal
                from tributacaoFederal in joinTributacaoFederal.DefaultIfEmpty()
                join tributacaoMunicipal in collectionTribuacoesMunicipal on HelperObject.To<ServicoEmpresa>(produtoServicoEmpresa)?.TributacaoMunicipalReferencia equals tributacaoMunicipal.Id into joinTributacaoMunicipal
                from tributacaoMunicipal in joinTributacaoMunicipal.DefaultIfEmpty()
                select produtoServico.ObterProdutoServicoResumoDto(produtoServicoEmpresa, precoJoin, estoque != null ? estoque.quantidade : 0, subGrupo, estoque != null ? estoque.quantidadeMaxima : 0, estoque != null ? estoque.quantidadeMinima : 0, estoque != null ? estoque.dataUltimaCompra : new DateTime(), estoque != null ? estoque.dataUltimaVenda : new DateTime(), estoque != null ? estoque.quantidadeSaldo : 0, estoque != null ? estoque.totalCompra : 0, estoque != null ? estoque.quantidadeCompra : 0, estoque != null ? estoque.informacaoEstoqueVendido : "")
            ).ToList();
        }
    }
}
