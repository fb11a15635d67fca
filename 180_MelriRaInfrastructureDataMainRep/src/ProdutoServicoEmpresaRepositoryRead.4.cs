/*
 * Builds a tax listing of company products for one classification by reading whole MongoDB
 * collections into memory and joining them with LINQ to Objects. Each company product is
 * inner-joined to its product, stock, price, federal, IPI, PIS/COFINS and state tax records, then
 * left-joined to IBS/CBS tax. Each joined row is projected to a ProdutoTributosListaDto. Optional
 * product-code and active-price filters narrow the rows. The returned sequence is lazy, so the
 * joins and projection run only when the caller enumerates it.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryRead
    {

        /// <summary>
        /// A blank idEmpresa keeps products of every company. A null or empty codigosFiltro means
        /// no code filter. Nothing is joined until the result is enumerated.
        /// </summary>
        public IEnumerable<ProdutoTributosListaDto> ObterListaProdutosComTributos(int codigoClassificacao, int codigoUf, string idEmpresa, bool somenteAtivos, IEnumerable<string> codigosFiltro = null)
        {
            // OfType keeps only documents of the ProdutoEmpresa and Produto subtypes; other
            // documents in these collections never reach the joins.
            var produtosEmpresa = Collection.AsQueryable().ToEnumerable().OfType<ProdutoEmpresa>();
            var produtos = GetCollection<ProdutoServico>().AsQueryable().ToEnumerable().OfType<Produto>();
            var tributacoesFederal = GetCollection<TributacaoFederalPersistencia>().AsQueryable().ToEnumerable();
            var tributacoesFederalIpi = GetCollection<TributacaoIPI>().AsQueryable().ToEnumerable();
            var tributacoesFederalPisCofins = GetCollection<TributacaoPISCOFINS>().AsQueryable().ToEnumerable();
            // State taxes are materialized into a list so that PreencherOperacaoFiscal below
            // changes the same instances that the join later reads.
            var tributacoesEstadual = GetCollection<TributacaoEstadual>().AsQueryable().ToList();
            var tributacoesIbsCbs = GetCollection<TributacaoIbsCbs>().AsQueryable().ToList();
            var listaEstoques = GetCollection<Estoque>().AsQueryable().ToList();
            var listaPrecos = GetCollection<Preco>().AsQueryable().ToList();
            // Every fiscal operation is read, with no filter, so that any state tax can be matched
            // to its operations.
            var operacoesFiscais = GetCollection<OperacaoFiscal>().Find(x => true).ToList();

            // This must finish before the join is enumerated, so each state tax already carries
            // its fiscal operations when ObterCfop is called in the projection.
            foreach (var tributacaoEstadual in tributacoesEstadual)
                tributacaoEstadual.PreencherOperacaoFiscal(operacoesFiscais);

            // Only the Sigla of this state is used, as the destination passed to ObterCfop.
            var uf = ZenrizoUF.ObterUFPorCodigo(codigoUf);
            var aplicarFiltro = codigosFiltro != null && codigosFiltro.Any();
            // The set compares case-insensitively, so a filter of "ab1" matches a product code
            // "AB1". Null entries stay in the set as null.
            var codigos = aplicarFiltro ? new HashSet<string>(codigosFiltro.Select(x => x?.ToUpperInvariant()), StringComparer.OrdinalIgnoreCase) : null;

            // The classification object is looked up only so its Codigo can be compared with each
            // company product.
            var classificacao = Classificacoes.ObterClassificacaoPorCodigo(codigoClassificacao);
            // Every join before GroupJoin is an inner join, so a product with no matching stock,
            // price or tax record is dropped from the list. A reference that matches two records
            // yields two rows. GroupJoin with DefaultIfEmpty keeps the row when no IBS/CBS record
            // matches, leaving tributacaoIbsCbs null.
            var join = produtosEmpresa.Where(pe => pe.CodigoClassificacao == classificacao.Codigo)
                                      .Join(produtos, produtoEmpresa => produtoEmpresa.ProdutoServicoReferencia, produto => produto.Id, (produtoEmpresa, produto) => new { produtoEmpresa, produto })
                                      .Where(b => string.IsNullOrWhiteSpace(idEmpresa) || b.produtoEmpresa.EmpresaReferencia.Equals(idEmpresa))
                                      .Join(listaEstoques, comProduto => comProduto.produtoEmpresa.EstoqueReferencia, estoque => estoque.Id, (comProduto, estoque) => new { comProduto, estoque })
                                      .Join(listaPrecos, comEstoque => comEstoque.comProduto.produtoEmpresa.PrecoReferencia, preco => preco.Id, (comEstoque, preco) => new { comEstoque, preco })
                                      .Join(tributacoesFederal, comPreco => comPreco.comEstoque.comProduto.produtoEmpresa.TributacaoFederalReferencia, tributacaoFederal => tributacaoFederal.Id, (comPreco, tributacaoFederal) => new { comPreco, tributacaoFederal })
                                      .Join(tributacoesFederalIpi, comFederal => comFederal.tributacaoFederal.TributacaoIpiReferencia, tributacaoIpi => tributacaoIpi.Id, (comFederal, tributacaoIpi) => new { comFederal, tributacaoIpi })
                                      .Join(tributacoesFederalPisCofins, comIpi => comIpi.comFederal.tributacaoFederal.TributacaoPisCofinsReferencia, tributacaoPisCofins => tributacaoPisCofins.Id, (comIpi, tributacaoPisCofins) => new { comIpi, tributacaoPisCofins })
                                      .Join(tributacoesEstadual, comPisCofins => comPisCofins.comIpi.comFederal.comPreco.comEstoque.comProduto.produtoEmpresa.TributacaoEstadualReferencia, tributacaoEstadual => tributacaoEstadual.Id, (comPisCofins, tributacaoEstadual) => new { comPisCofins, tributacaoEstadual })
                                      .GroupJoin(tributacoesIbsCbs, comEstadual => comEstadual.comPisCofins.comIpi.comFederal.comPreco.comEstoque.comProduto.produtoEmpresa.TributacaoIbsCbsReferencia, tribIbs => tribIbs.Id, (comEstadual, tribIbsJoin) => new { comEstadual, tribIbsJoin })
                                      .SelectMany(agrupado => agrupado.tribIbsJoin.DefaultIfEmpty(), (agrupado, tributacaoIbsCbs) => new { agrupado, tributacaoIbsCbs });

            // The code filter runs after the joins and tests the company product's Codigo against
            // the set built above.
            if (aplicarFiltro)
                join = join.Where(x => codigos.Contains(x.agrupado.comEstadual.comPisCofins.comIpi.comFederal.comPreco.comEstoque.comProduto.produtoEmpresa.Codigo));

            // The code fields are built by joining strings. For example, if Origem prints as "0"
            // and SituacaoTributariaIcmsNormal as "00", Cst becomes "000". Cfop is the interstate
            // code and Cfopst the interstate entry code. Csosn and CsosnSt both come from
            // CodigoSituacaoTributariaSimples, and Standard is always true.
            var listaProdutosEmpresaTributos = join.Select(b => new ProdutoTributosListaDto()
            {
                Id = b.agrupado.comEstadual.comPisCofins.comIpi.comFederal.comPreco.comEstoque.comProduto.produtoEmpresa.Id,
                Codigo = b.agrupado.comEstadual.comPisCofins.comIpi.comFederal.comPreco.comEstoque.comProduto.produtoEmpresa.Codigo,
                Nome = b.agrupado.comEstadual.comPisCofins.comIpi.comFederal.comPreco.comEstoque.comProduto.produtoEmpresa.Nome,
                Ncm = b.agrupado.comEstadual.comPisCofins.comIpi.comFederal.comPreco.comEstoque.comProduto.produtoEmpresa.NCMSH,
                Cest = b.agrupado.comEstadual.comPisCofins.comIpi.comFederal.comPreco.comEstoque.comProduto.produtoEmpresa.Cest,
                Cfop = b.agrupado.comEstadual.tributacaoEstadual.ObterCfop(uf.Sigla, somenteInterestadual: true),
                Cst = string.Format("{0}{1}", b.agrupado.comEstadual.tributacaoEstadual.Origem, b.agrupado.comEstadual.tributacaoEstadual.SituacaoTributariaIcmsNormal),
                Csosn = string.Concat(b.agrupado.comEstadual.tributacaoEstadual.Origem, b.agrupado.comEstadual.tributacaoEstadual.CodigoSituacaoTributariaSimples),
                Cfopst = $"{b.agrupado.comEstadual.tributacaoEstadual.ObterCfop(uf.Sigla, somenteEntrada: true, somenteInterestadual: true)}",
                Cstst = $"{b.agrupado.comEstadual.tributacaoEstadual.Origem}{b.agrupado.comEstadual.tributacaoEstadual.SituacaoTributariaIcmsSt}",
                CsosnSt = string.Concat(b.agrupado.comEstadual.tributacaoEstadual.Origem, b.agrupado.comEstadual.tributacaoEstadual.CodigoSituacaoTributariaSimples),
                Cenq = b.agrupado.comEstadual.comPisCofins.tributacaoPisCofins.CodigoEnquadramentoIpi,
                Cstpiscofins = b.agrupado.comEstadual.comPisCofins.tributacaoPisCofins.CstSaidaOperacoesNormais,
                Standard = true,
                Ativo = b.agrupado.comEstadual.comPisCofins.comIpi.comFederal.comPreco.preco.Ativo,
                Estoque = b.agrupado.comEstadual.comPisCofins.comIpi.comFederal.comPreco.comEstoque.estoque,
                AliquotaIcms = b.agrupado.comEstadual.tributacaoEstadual.AliquotaIcms,
                AliquotaIpi = b.agrupado.comEstadual.comPisCofins.comIpi.tributacaoIpi.AliquotaIpi,
                AliquotaCofins = b.agrupado.comEstadual.comPisCofins.tributacaoPisCofins.AliquotaCofins,
                AliquotaPis = b.agrupado.comEstadual.comPisCofins.tributacaoPisCofins.AliquotaPis
            });

            // Ativo comes from the joined price, so this filter keeps only products whose price is
            // active, whatever the product's own state is.
            if (somenteAtivos)
                listaProdutosEmpresaTributos = listaProdutosEmpresaTributos.Where(x => x.Ativo);

            // This is still a deferred query. Each enumeration runs the joins again over the
            // in-memory lists and the sequences read from the collections.
            return listaProdutosEmpresaTributos;
        }
    }
}
