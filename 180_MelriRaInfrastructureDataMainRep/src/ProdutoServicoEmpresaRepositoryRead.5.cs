/*
 * Builds tax-simulation rows for selected products of one company, doing all of the filtering and
 * joining in memory. It loads the company-product records, products, stock, prices, federal,
 * PIS/COFINS, state and IBS/CBS tax records and fiscal operations in full, then attaches the
 * fiscal operations to the state and IBS/CBS records. The company's products are then joined to
 * their linked records. Each joined row becomes a DTO holding codes, stock, prices and PIS/COFINS
 * rates, plus ICMS data for the requested UF and IBS/CBS data, both taken from the non-contributor
 * percentages.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryRead
    {
        public IEnumerable<ProdutoSimulacaoTributacaoDto> ObterProdutosSimulacaoTributacao(IEnumerable<string> idsProdutoEmpresa, int codigoUf, string idEmpresa)
        {
            // ObjectId.Parse throws for any string that is not a valid ObjectId, so one bad id
            // fails the whole call.
            var ids = idsProdutoEmpresa.ToListEmptyWhenNull().Select(ObjectId.Parse).ToList();
            if (!ids.Any())
            {
                // No ids means no database reads at all.
                return new List<ProdutoSimulacaoTributacaoDto>();
            }

            // These collections are read in full and narrowed by OfType on the client, so only
            // ProdutoEmpresa and Produto documents take part in the joins below.
            var produtosEmpresa = Collection.AsQueryable().ToEnumerable().OfType<ProdutoEmpresa>();
            var produtos = GetCollection<ProdutoServico>().AsQueryable().ToEnumerable().OfType<Produto>();
            var tributacoesFederal = GetCollection<TributacaoFederalPersistencia>().AsQueryable().ToEnumerable();
            var tributacoesPisCofins = GetCollection<TributacaoPISCOFINS>().AsQueryable().ToEnumerable();
            // State and IBS/CBS records are materialized into lists because the loops below mutate
            // them. A lazy sequence would be re-read when the join enumerates it and would lose
            // the filled fiscal operations.
            var tributacoesEstadual = GetCollection<TributacaoEstadual>().AsQueryable().ToList();
            var estoques = GetCollection<Estoque>().AsQueryable().ToList();
            var operacoesFiscal = GetCollection<OperacaoFiscal>().Find(x => true).ToList();
            var precos = GetCollection<Preco>().AsQueryable().ToEnumerable();
            var tributacoesIbsCbs = GetCollection<TributacaoIbsCbs>().AsQueryable().ToList();

            // This runs once before any row is built, so every state record reached through the
            // join already carries its fiscal operations.
            foreach (var tributacaoEstadual in tributacoesEstadual)
            {
                tributacaoEstadual.PreencherOperacaoFiscal(operacoesFiscal);
            }

            foreach (var tributacaoIbsCbs in tributacoesIbsCbs)
            {
                tributacaoIbsCbs.PreencherOperacaoFiscal(operacoesFiscal);
            }

            // One non-contributor classification is shared by every product when picking the state
            // percentage.
            var classificacao = new NaoContribuinte();

            // These are inner joins: a product missing any linked stock, price, federal,
            // PIS/COFINS or state record is silently left out. PIS/COFINS is reached through the
            // federal record rather than directly. Because ids are matched with Contains,
            // duplicate ids do not produce duplicate rows. idEmpresa is parsed inside the filter,
            // so an invalid value throws while the query runs.
            var query = produtosEmpresa.Where(produtoEmpresa => produtoEmpresa.EmpresaReferencia == ObjectId.Parse(idEmpresa) && ids.Contains(produtoEmpresa.Id))
                .Join(produtos, produtoEmpresa => produtoEmpresa.ProdutoServicoReferencia, produto => produto.Id, (produtoEmpresa, produto) => new { produtoEmpresa, produto })
                .Join(estoques, a => a.produtoEmpresa.EstoqueReferencia, estoque => estoque.Id, (a, estoque) => new { a.produtoEmpresa, a.produto, estoque })
                .Join(precos, a => a.produtoEmpresa.PrecoReferencia, preco => preco.Id, (a, preco) => new { a.produtoEmpresa, a.produto, a.estoque, preco })
                .Join(tributacoesFederal, a => a.produtoEmpresa.TributacaoFederalReferencia, tributacaoFederal => tributacaoFederal.Id, (a, tributacaoFederal) => new { a.produtoEmpresa, a.produto, a.estoque, a.preco, tributacaoFederal })
                .Join(tributacoesPisCofins, a => a.tributacaoFederal.TributacaoPisCofinsReferencia, tributacaoPisCofins => tributacaoPisCofins.Id, (a, tributacaoPisCofins) => new { a.produtoEmpresa, a.produto, a.estoque, a.preco, a.tributacaoFederal, tributacaoPisCofins })
                .Join(tributacoesEstadual, a => a.produtoEmpresa.TributacaoEstadualReferencia, tributacaoEstadual => tributacaoEstadual.Id, (a, tributacaoEstadual) => new { a.produtoEmpresa, a.produto, a.estoque, a.preco, a.tributacaoPisCofins, tributacaoEstadual });

            var result = new List<ProdutoSimulacaoTributacaoDto>();

            foreach (var item in query.ToList())
            {
                var produtoEmpresaResult = item.produtoEmpresa;
                var produtoResult = item.produto;
                var estoqueResult = item.estoque;
                var precoResult = item.preco;
                var tributacaoPisCofinsResult = item.tributacaoPisCofins;
                var tributacaoEstadualResult = item.tributacaoEstadual;

                // The barcode is blanked when it is artificial or fails validation. A missing cost
                // becomes zero. The CST comes from the COFINS output setting and serves both PIS
                // and COFINS.
                var row = new ProdutoSimulacaoTributacaoDto
                {
                    IdProdutoEmpresa = produtoEmpresaResult.Id.ToString(),
                    CodigoInterno = produtoResult.CodigoInterno.ToStringEmptyWhenNull(),
                    CodigoBarras = !produtoResult.CodigoBarrasArtificial && CodigoBarras.Validar(produtoResult.CodigoBarras) ? produtoResult.CodigoBarras : string.Empty,
                    Descricao = produtoResult.Descricao.ToStringEmptyWhenNull(),
                    Ncm = produtoEmpresaResult.NcmNbs.Codigo,
                    QuantidadeEstoque = estoqueResult.Quantidade,
                    ValorUnitarioCusto = precoResult.Custo?.Valor ?? decimal.Zero,
                    ValorUnitarioVenda = precoResult.PrecoVendaVigente,
                    AliquotaPis = tributacaoPisCofinsResult.PISSaida.To<IAliquota>()?.Percentual ?? decimal.Zero,
                    AliquotaCofins = tributacaoPisCofinsResult.COFINSSaida.To<IAliquota>()?.Percentual ?? decimal.Zero,
                    CstPisCofins = tributacaoPisCofinsResult.COFINSSaida.CstPISCOFINS.Codigo.ToStringLeftZero(2)
                };

                // Only the first UF entry whose IBGE code matches is used. With no match, or no
                // percentage, the ICMS fields keep their defaults.
                var ufTributacao = tributacaoEstadualResult.UfsTributacao.FirstOrDefault(uf => uf.Uf.CodigoIbge == codigoUf);
                var tributo = ufTributacao?.ObterPercentual(classificacao);
                if (tributo != null)
                {
                    row.CstCsosn = tributo.SituacaoTributaria.Codigo.ToStringLeftZero(2);
                    // A plain ICMS percentage wins. Otherwise the substitution-tax percentage is
                    // used, and zero when the percentage exposes neither.
                    row.AliquotaIcms = tributo is IPercentualIcms ? tributo.To<IPercentualIcms>().PercentualIcms : tributo.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()?.PercentualSubstituicaoTributaria ?? decimal.Zero;
                    // Base-calculation reduction applies only when the percentage implements
                    // IPercentualReducaoBaseCalculo.
                    row.AliquotaReducaoBaseCalculoIcms = tributo is IPercentualReducaoBaseCalculo ? tributo.To<IPercentualReducaoBaseCalculo>().PercentualReducaoBaseCalculo : decimal.Zero;
                }

                // Links this product's IBS/CBS record from the shared list, mutating the entity
                // for each item.
                produtoEmpresaResult.PreencherTributacaoIbsCbs(tributacoesIbsCbs);

                // Without a linked IBS/CBS record or a non-contributor percentage, every IBS/CBS
                // field keeps its default.
                var tributoIbsCbs = produtoEmpresaResult.TributacaoIbsCbs?.ObterPercentualNaoContribuinte();
                if (tributoIbsCbs != null)
                {
                    // The CST is padded to three digits and the classification to six.
                    row.CstIbsCbs = tributoIbsCbs.SituacaoTributaria.Codigo.ToStringLeftZero(3);
                    row.ClassificacaoTributariaIbsCbs = tributoIbsCbs.ClassificacaoTributariaIbsCbs.Codigo.ToStringLeftZero(6);
                    // Each rate falls back to zero when the percentage does not expose the
                    // matching interface.
                    row.AliquotaCbs = tributoIbsCbs.To<IPercentualTributado>()?.AliquotaCbs ?? decimal.Zero;
                    row.AliquotaIbsEstadual = tributoIbsCbs.To<IPercentualTributado>()?.AliquotaIbs ?? decimal.Zero;
                    row.AliquotaIbsMunicipal = tributoIbsCbs.To<IPercentualIbsMunicipio>()?.AliquotaIbsMunicipio?? decimal.Zero;
                    row.PercentualReducaoAliquotaCbs = tributoIbsCbs.To<IPercentualReducaoAliquota>()?.PercentualReducaoAliquotaCbs ?? decimal.Zero;
                    row.PercentualReducaoAliquotaIbs = tributoIbsCbs.To<IPercentualReducaoAliquota>()?.PercentualReducaoAliquotaIbs ?? decimal.Zero;
                }

                result.Add(row);
            }

            // An empty list is returned when none of the ids survive the filter and joins.
            return result;
        }
    }
}
