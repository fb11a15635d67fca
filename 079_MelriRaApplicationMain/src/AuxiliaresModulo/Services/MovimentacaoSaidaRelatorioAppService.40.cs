/*
 * Builds the future-delivery stock balance report for the user's company, one row per sale,
 * shipment or return movement of each product. It loads completed outgoing e-invoices whose item
 * CFOPs are in the given list and keeps their future-delivery items as sale rows. It then loads
 * documents referencing those sales' access keys to add shipment and sale-return rows. A third
 * query adds returns of those shipments. Rows are netted per product against stock on hand,
 * filtered by group and coverage situation, and given a running balance per customer in emission
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Rows come from CriarLinhaEntregaFutura as (target sale, source document, item, label,
        /// sold quantity, delivered quantity), so every movement is credited to a sale even when it
        /// comes from another document.
        /// </summary>
        public async Task<IEnumerable<SaldoEstoqueEntregaFuturaDto>> ObterSaldoEstoqueEntregaFutura(UsuarioIdentity usuarioIdentity, List<int> cfops, bool filtrarPorDataEmissao, DateTime dataEmissaoInicial, DateTime dataEmissaoFinal, int codigoNaturezaOperacao, string grupoReferencia, string produtoServicoEmpresaReferencia, int codigoSituacaoCobertura)
        {
            // An empty product reference leaves produtoFiltro at ObjectId.Empty, which every later
            // product check treats as "no product filter".
            var produtoFiltro = string.IsNullOrEmpty(produtoServicoEmpresaReferencia) ? ObjectId.Empty : HelperObjectId.TryParseReferencia(produtoServicoEmpresaReferencia);

            // Each optional filter below wraps the previous specification, so all conditions given
            // apply together.
            var specs = MovimentacaoSpecification.PorCfopNosItens(MovimentacaoSpecification.PorTipo<NotaFiscalEletronicaSaida>(MovimentacaoSpecification.PorSituacaoConcluido(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa))), cfops);

            if (filtrarPorDataEmissao)
            {
                specs = MovimentacaoSpecification.PorDataEmissao(specs, dataEmissaoInicial, dataEmissaoFinal);
            }

            if (codigoNaturezaOperacao > 0)
            {
                specs = MovimentacaoSpecification.PorNaturezaOperacao(specs, codigoNaturezaOperacao);
            }

            if (produtoFiltro != ObjectId.Empty)
            {
                specs = MovimentacaoSpecification.PorProdutoServicoEmpresaReferencia(specs, new[] { produtoFiltro });
            }

            var nftsVendasColl = await _movimentacaoRepositoryRead.FindAsync(specs);
            var nftsVendas = nftsVendasColl.OfType<NotaFiscalEletronicaSaida>().ToListEmptyWhenNull();

            // Without any matching sale there is nothing for shipments or returns to reference, so
            // the method stops before the other queries.
            if (!nftsVendas.Any()) return Enumerable.Empty<SaldoEstoqueEntregaFuturaDto>();

            var listaEntregaFutura = new List<SaldoEstoqueEntregaFuturaDto>();

            // These two maps are keyed by sale access key and link later documents back to a sale
            // and to the products it sold.
            var vendaPorChaveGerada = new Dictionary<string, NotaFiscalEletronicaSaida>();
            var produtosPorChave = new Dictionary<string, HashSet<ObjectId>>();

            foreach (var venda in nftsVendas)
            {
                // Only items whose fiscal operation updates future delivery and whose CFOP is in
                // the requested list count as future-delivery sales; other items of the same
                // invoice are ignored.
                var itensFiltrados = venda.Itens.OfType<IItemDocumentoFiscalProduto>()
                    .Where(i => i.OperacaoFiscal?.AtualizaEntregaFutura == true)
                    .Where(i => i.CFOP != null && cfops.Contains(i.CFOP.Codigo));

                var itensFiltradosList = itensFiltrados.ToListEmptyWhenNull();

                if (itensFiltradosList.Any())
                {
                    var chaveAcessoVenda = venda.ChaveAcesso.ToStringEmptyWhenNull();
                    // A sale with no access key, or with a key already registered, is not added to
                    // the lookup maps. Its items still become sale rows in the loop below.
                    if (!string.IsNullOrEmpty(chaveAcessoVenda) && !vendaPorChaveGerada.ContainsKey(chaveAcessoVenda))
                    {
                        vendaPorChaveGerada.Add(chaveAcessoVenda, venda);
                        produtosPorChave.Add(chaveAcessoVenda, new HashSet<ObjectId>(itensFiltradosList.Select(i => i.ProdutoServicoEmpresaReferencia)));
                    }

                    // Sold quantity goes in the sold column with zero delivered, so each sale row
                    // raises the amount still owed.
                    foreach (var item in itensFiltradosList)
                    {
                        listaEntregaFutura.Add(
                            CriarLinhaEntregaFutura(venda, venda, item, "Venda", item.Quantidade, 0)
                        );
                    }
                }
            }

            // vendaPorProdutoDaRemessa maps a shipment's access key to, for each product, the sale
            // it was credited to. The third query uses it to credit shipment returns.
            var idsVendas = new HashSet<ObjectId>(nftsVendas.Select(v => v.Id));
            var vendaPorProdutoDaRemessa = new Dictionary<string, Dictionary<ObjectId, NotaFiscalEletronicaSaida>>();

            // Holds "documentId-itemNumber" for each entry item already booked as a sale return,
            // so the third query does not count it again as a shipment return.
            var devolucoesVendaNoPeriodo = new HashSet<string>();
            if (vendaPorChaveGerada.Any())
            {
                var specsRemessas = MovimentacaoSpecification.PorDfeReferenciado(
                    MovimentacaoSpecification.PorTipo<NotaFiscalEletronica>(
                        MovimentacaoSpecification.PorSituacaoConcluido(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa))
                    ),
                    vendaPorChaveGerada.Keys.ToList()
                );

                var nfesColl = await _movimentacaoRepositoryRead.FindAsync(specsRemessas);
                // Documents already loaded as sales are dropped, so a sale that references another
                // sale is not also counted as its shipment.
                var nfes = nfesColl.OfType<NotaFiscalEletronica>().Where(n => !idsVendas.Contains(n.Id)).ToListEmptyWhenNull();

                foreach (var nfe in nfes)
                {
                    var isSaida = nfe is NotaFiscalEletronicaSaida;
                    var isEntrada = nfe is NotaFiscalEletronicaEntrada;

                    if (isSaida || isEntrada)
                    {
                        // Only referenced keys belonging to registered sales are kept, and
                        // duplicates are removed, so the target-sale lookup sees each sale once.
                        var chavesReferenciadas = nfe.DocumentosFiscaisReferenciados.ToListEmptyWhenNull().OfType<ChaveAcessoReferenciada>()
                            .Select(r => r.ChaveAcesso)
                            .Where(c => vendaPorChaveGerada.ContainsKey(c))
                            .Distinct()
                            .ToListEmptyWhenNull();

                        var itensQueMovimentamEstoque = nfe.Itens.OfType<IItemDocumentoFiscalProduto>()
                            .Where(i => !i.Cancelado);

                        foreach (var item in itensQueMovimentamEstoque)
                        {
                            if (produtoFiltro != ObjectId.Empty && !item.ProdutoServicoEmpresaReferencia.Equals(produtoFiltro))
                            {
                                continue;
                            }

                            // Outgoing items must move stock to count as a shipment. Incoming
                            // items become sale returns without that check.
                            if (isSaida && !(item.OperacaoFiscal?.MovimentaEstoque ?? false)) continue;

                            // The target sale is picked from the referenced sale keys and the
                            // products each sale sold; when none is found the item adds no row.
                            var vendaAlvo = ObterVendaAlvoEntregaFutura(item, chavesReferenciadas, vendaPorChaveGerada, produtosPorChave);

                            if (!HelperObject.IsNull(vendaAlvo))
                            {
                                if (isSaida)
                                {
                                    listaEntregaFutura.Add(
                                        CriarLinhaEntregaFutura(vendaAlvo, nfe, item, "Remessa", 0, item.Quantidade)
                                    );

                                    // Only shipments with an access key are recorded, since later
                                    // return invoices can reach them only through that key.
                                    var chaveNfe = nfe.ChaveAcesso.ToStringEmptyWhenNull();
                                    if (!string.IsNullOrEmpty(chaveNfe))
                                    {
                                        if (!vendaPorProdutoDaRemessa.ContainsKey(chaveNfe))
                                        {
                                            vendaPorProdutoDaRemessa.Add(chaveNfe, new Dictionary<ObjectId, NotaFiscalEletronicaSaida>());
                                        }

                                        // The first sale credited for a product in a shipment is
                                        // kept; later items of the same product in that shipment
                                        // do not replace it.
                                        if (!vendaPorProdutoDaRemessa[chaveNfe].ContainsKey(item.ProdutoServicoEmpresaReferencia))
                                        {
                                            vendaPorProdutoDaRemessa[chaveNfe].Add(item.ProdutoServicoEmpresaReferencia, vendaAlvo);
                                        }
                                    }
                                }
                                else // NotaFiscalEletronicaEntrada
                                {
                                    // A sale return lowers the sold column rather than the
                                    // delivered one. Example: sold 10 and returned 1 leaves 9 owed
                                    // before shipments.
                                    listaEntregaFutura.Add(
                                        CriarLinhaEntregaFutura(vendaAlvo, nfe, item, "Devolução de venda", item.Quantidade * -1, 0)
                                    );

                                    devolucoesVendaNoPeriodo.Add($"{nfe.Id}-{item.Numero}");
                                }
                            }
                        }
                    }
                }
            }

            if (vendaPorProdutoDaRemessa.Any())
            {
                // This query runs only when at least one shipment with an access key was credited.
                // It reads incoming invoices that reference those shipment keys.
                var specsRemessas = MovimentacaoSpecification.PorDfeReferenciado(
                    MovimentacaoSpecification.PorTipo<NotaFiscalEletronicaEntrada>(
                        MovimentacaoSpecification.PorSituacaoConcluido(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa))
                    ),
                    vendaPorProdutoDaRemessa.Keys.ToList()
                );

                var nfesColl = await _movimentacaoRepositoryRead.FindAsync(specsRemessas);
                var nfesEnt = nfesColl.OfType<NotaFiscalEletronicaEntrada>().ToListEmptyWhenNull();

                foreach (var nf in nfesEnt)
                {
                    var chavesReferenciadas = nf.DocumentosFiscaisReferenciados.ToListEmptyWhenNull().OfType<ChaveAcessoReferenciada>()
                        .Select(r => r.ChaveAcesso)
                        .Where(c => vendaPorProdutoDaRemessa.ContainsKey(c))
                        .Distinct()
                        .ToListEmptyWhenNull();

                    var itensQueMovimentamEstoque = nf.Itens.OfType<IItemDocumentoFiscalProduto>()
                        .Where(i => !i.Cancelado);

                    foreach (var item in itensQueMovimentamEstoque)
                    {
                        if (produtoFiltro != ObjectId.Empty && !item.ProdutoServicoEmpresaReferencia.Equals(produtoFiltro))
                        {
                            continue;
                        }

                        if (devolucoesVendaNoPeriodo.Contains($"{nf.Id}-{item.Numero}"))
                        {
                            continue;
                        }

                        if (item.OperacaoFiscal?.MovimentaEstoque == true)
                        {
                            var chaveRemessa = item.ChaveAcessoDfeReferenciado.ToStringEmptyWhenNull();
                            // The item's own referenced key wins when it is a known shipment.
                            // Otherwise the first referenced shipment that recorded this product
                            // is used, then simply the first referenced shipment.
                            var chaveAlvoRemessa = string.IsNullOrEmpty(chaveRemessa) || !vendaPorProdutoDaRemessa.ContainsKey(chaveRemessa)
                                                    ? chavesReferenciadas.FirstOrDefault(c => vendaPorProdutoDaRemessa[c].ContainsKey(item.ProdutoServicoEmpresaReferencia)) ?? chavesReferenciadas.FirstOrDefault()
                                                    : chaveRemessa;

                            if (!string.IsNullOrEmpty(chaveAlvoRemessa))
                            {
                                // When the chosen shipment has no entry for the item's product,
                                // the return is credited to any sale recorded for that shipment.
                                if (!vendaPorProdutoDaRemessa[chaveAlvoRemessa].TryGetValue(item.ProdutoServicoEmpresaReferencia, out var vendaAlvo))
                                {
                                    vendaAlvo = vendaPorProdutoDaRemessa[chaveAlvoRemessa].Values.FirstOrDefault();
                                }

                                if (!HelperObject.IsNull(vendaAlvo))
                                {
                                    // A shipment return is a negative delivered quantity, so the
                                    // goods count as owed again.
                                    listaEntregaFutura.Add(
                                        CriarLinhaEntregaFutura(vendaAlvo, nf, item, "Devolução de remessa", 0, item.Quantidade * -1)
                                    );
                                }
                            }
                        }
                    }
                }
            }

            if (!listaEntregaFutura.Any()) return Enumerable.Empty<SaldoEstoqueEntregaFuturaDto>();

            // Product data is loaded once for all products that have rows. Grouping by id and
            // taking the first entry keeps the dictionary from failing on duplicate ids.
            var referenciasProduto = listaEntregaFutura.Select(l => l.ProdutoServicoEmpresaReferencia).Distinct().Select(ObjectId.Parse).ToListEmptyWhenNull();
            var produtosEmpresaFuturaDb = _produtoServicoEmpresaRepositoryRead.Find(new DirectSpecification<ProdutoServicoEmpresa>(x => referenciasProduto.Contains(x.Id)), usuarioIdentity).ToListEmptyWhenNull();

            var produtoEmpresaPorReferencia = produtosEmpresaFuturaDb.GroupBy(x => x.Id.ToString()).ToDictionary(g => g.Key, g => g.First());

            if (!string.IsNullOrEmpty(grupoReferencia))
            {
                // When the group is not found, the subgroup set is empty and every row is removed
                // by the filter below.
                var grupo = _grupoRepositoryRead.Find(new DirectSpecification<Grupo>(x => x.Id.Equals(ObjectId.Parse(grupoReferencia)))).FirstOrDefault();
                var subGruposDoGrupo = new HashSet<ObjectId>(HelperObject.IsNull(grupo) ? Enumerable.Empty<ObjectId>() : grupo.SubGruposReferencia);

                listaEntregaFutura = listaEntregaFutura.Where(l => subGruposDoGrupo.Contains(l.GrupoReferencia)).ToListEmptyWhenNull();
            }

            var retorno = new List<SaldoEstoqueEntregaFuturaDto>();

            foreach (var linhas in listaEntregaFutura.GroupBy(l => l.ProdutoServicoEmpresaReferencia))
            {
                // Pending quantity is total sold minus total delivered for the product. Example:
                // sold 10, sale return 1, shipped 4, shipment return 2 gives 9 − 2 = 7.
                var diferencaComNegativo = linhas.Sum(l => l.QuantidadeVendida) - linhas.Sum(l => l.QuantidadeEntregue);

                // Without a product filter, products with nothing pending are omitted. With a
                // filter, the product is listed even when fully delivered.
                if (produtoFiltro == ObjectId.Empty && diferencaComNegativo <= 0)
                {
                    continue;
                }

                produtoEmpresaPorReferencia.TryGetValue(linhas.Key, out var produtoNaBase);

                // Stock on hand is the product's stock balance when it can be read as
                // ProdutoEmpresa with stock data; otherwise it is 0.
                var estoqueDisponivel = (produtoNaBase == null ? null : HelperObject.To<ProdutoEmpresa>(produtoNaBase)?.Estoque?.QuantidadeSaldo) ?? 0;
                // Coverage is stock on hand minus pending. With stock 5 and pending 7 it is −2, a
                // shortfall.
                var cobertura = estoqueDisponivel - diferencaComNegativo;

                // Situation 2 keeps only products with a shortfall and situation 3 only fully
                // covered ones. Any other code keeps both. In the example, −2 is kept by 2 and
                // dropped by 3.
                if (codigoSituacaoCobertura == 2 && cobertura >= 0)
                {
                    continue;
                }

                if (codigoSituacaoCobertura == 3 && cobertura < 0)
                {
                    continue;
                }

                // Running balances restart for each customer within a product, in emission date
                // then document number order, so each row shows the customer's cumulative balance
                // up to that movement.
                foreach (var agrupado in linhas.GroupBy(l => l.PessoaReferencia))
                {
                    decimal saldoCorrente = 0;

                    foreach (var det in agrupado.OrderBy(l => l.DataEmissao).ThenBy(l => l.Numero))
                    {
                        saldoCorrente = saldoCorrente + det.SaldoLinha;
                        det.SaldoCorrente = saldoCorrente;

                        // When the product record is missing, the row keeps the description fields
                        // it was created with.
                        if (HelperObject.IsNotNull(produtoNaBase))
                        {
                            det.CodigoInterno = produtoNaBase.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull();
                            det.DescricaoProduto = HelperString.RemoverCaracteresNaoImprimiveis(produtoNaBase.ProdutoServico.Descricao.ToStringEmptyWhenNull());
                            // The unit already on the row is kept when the product has no unit of
                            // measure.
                            det.Unidade = produtoNaBase.ProdutoServico.UnidadeMedida?.Sigla ?? det.Unidade;
                        }

                        // Stock on hand and coverage are product-level values repeated on every
                        // row of that product.
                        det.EstoqueDisponivel = estoqueDisponivel;
                        det.SaldoCobertura = cobertura;

                        retorno.Add(det);
                    }
                }
            }

            return retorno;
        }
    }
}
