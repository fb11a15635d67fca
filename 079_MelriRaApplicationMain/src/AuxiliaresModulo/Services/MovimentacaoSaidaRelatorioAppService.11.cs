/*
 * Builds a sales report of items sold between two dates for one product/service type. It loads the
 * products of that type, then reads concluded sale movements of seven document types that
 * reference those products and are not returns. The movements are split by the company that issued
 * them, and each company's items are summed into ItemMovimentadoDto rows. The consolidado flag
 * decides whether movements of every company are read or only those of the user's company, and
 * agruparPorValorUnitario decides whether rows are split by unit price.
 */
using MoreLinq;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using System.Collections.Generic;
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.Costs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.Costs.Icms;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Returns a flat list with one row per company and item group, so the same product shows
        /// up once for each company that sold it; with no matching movements the loop never runs
        /// and the list is empty.
        /// </summary>
        public IEnumerable<ItemMovimentadoDto> ObterItensVendidos(DateTime dataInicial, DateTime dataFinal, Infrastructure.Crosscutting.Enum.TipoProdutoServico tipo, bool consolidado, bool agruparPorValorUnitario, IUsuarioIdentity usuarioIdentity)
        {
            // Only the ids of these products are used, to limit the movements to ones that
            // reference them.
            var produtosServicos = _produtoServicoRepositoryRead.Find(ProdutoServicoSpecifications.PorTipo(tipo));
            // Each specification call takes the one built inside it as its first argument, so the
            // filters read from the innermost out: active records (all companies when consolidado,
            // otherwise only usuarioIdentity.IdEmpresa), concluded status, emission date between
            // dataInicial and dataFinal, and reference to one of the loaded products. That is
            // ANDed with an OR chain over the seven sale document types, then return natures are
            // excluded, and the
            // PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro filter wraps
            // the whole expression.
            var spec = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                        MovimentacaoSpecification.PorNaturezaOperacaoDiferenteDevolucao(
                            MovimentacaoSpecification.And(
                                MovimentacaoSpecification.PorProdutoServicoReferencia(
                                    MovimentacaoSpecification.PorDataHoraEmissao(
                                        MovimentacaoSpecification.PorSituacaoConcluido(
                                            consolidado ? EntitySpecification<Movimentacao>.Ativo() : EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa) ), dataInicial, dataFinal),
                                             produtosServicos.Select(x => x.Id).ToArray()),
                                MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(
                                    MovimentacaoSpecification.OrPorTipo<RegistroVenda>(
                                        MovimentacaoSpecification.OrPorTipo<NotaFiscalServico>(
                                            MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>(
                                                MovimentacaoSpecification.OrPorTipo<NotaFiscalManual>(
                                                    MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(
                                                        MovimentacaoSpecification.PorTipo<CupomFiscal>())))))))));

            var movimentacoes = _movimentacaoRepositoryRead.Find(spec);

            // Groups by the PessoaReferencia of the issuing company, so snapshots of the same
            // company count as one. The direct cast throws InvalidCastException if Empresa is not
            // a PessoaHistorico. Name and CPF/CNPJ come from the last movement in each group, so
            // if two snapshots read "A" then "B", the row shows "B".
            var empresas = movimentacoes.GroupBy(movimentacao => new { ((PessoaHistorico)movimentacao.Empresa).PessoaReferencia })
                .Select(x => new
                {
                    cpfCnpj = ((PessoaHistorico)x.Last().Empresa).CpfCnpjFormatado,
                    nome = ((PessoaHistorico)x.Last().Empresa).Nome,
                    idEmpresa = x.Key.PessoaReferencia
                }).ToListEmptyWhenNull();

            // Collects the rows of every company in the order the companies were grouped.
            var itensFinais = new List<ItemMovimentadoDto>();

            foreach (var empresa in empresas)
            {
                // Flattens the items of all of this company's movements into one sequence; the
                // same sequence feeds the fuel, stock and grouping steps below.
                var itens = movimentacoes.Where(x => ((PessoaHistorico)x.Empresa).PessoaReferencia == empresa.idEmpresa)
                    .SelectMany(x => x.Itens);
                // Keeps only the items that implement IItemSaidaCombustivel, so abastecimentos are
                // looked up only for fuel sales.
                var itensSaidaCombustivel = itens.OfType<IItemSaidaCombustivel>().ToListEmptyWhenNull();

                // Loads the abastecimentos whose Abastecimento.Id matches the
                // AbastecimentoReferencia of those fuel items.
                var abastecimentos = _abastecimentoRepositoryRead.GetIn(x => x.Abastecimento.Id, itensSaidaCombustivel.Select(x => x.AbastecimentoReferencia));

                // Items for which To returns null add a null id to the lookup through the
                // null-conditional operator, while the others add the id of their stock movement.
                var estoques = _estoqueRepositoryRead.GetIn(x => x.Id, itens.Select(x => ((IItemProduto)x.To<IItemDocumentoFiscalProduto>())?.EstoqueMovimentacao.Id)).ToList();

                // The two branches differ only in the grouping key and in how preco is derived;
                // every other field is computed the same way.
                if (agruparPorValorUnitario)
                {
                    // The unit price is part of the key, so one product sold at two prices gives
                    // two rows. For example, 3 units at 10 and 2 at 12 give one row with quantity
                    // 3 and preco 10 and another with quantity 2 and preco 12.
                    itensFinais.AddRange(itens
                        .Select(item => new
                        {
                            ProdutoServicoEmpresaReferencia = item.ProdutoServicoEmpresaReferencia,
                            CodigoInterno = item.ProdutoServico.CodigoInterno,
                            Descricao = item.ProdutoServico.Descricao,
                            Quantidade = item.Quantidade,
                            PrecoUnitario = item.PrecoUnitario,
                            TotalDesconto = item.TotalDesconto,
                            Total = item.Total,
                            EstoqueMovimentacao = item.To<IItemDocumentoFiscalProduto>()?.EstoqueMovimentacao,
                            TotalOutrasDespesas = item.TotalOutrasDespesas
                        })
                    .GroupBy(g => new { g.ProdutoServicoEmpresaReferencia, g.CodigoInterno, g.Descricao, g.PrecoUnitario })
                    .Select(x => new ItemMovimentadoDto
                    {
                        idProdutoServico = x.Key.ProdutoServicoEmpresaReferencia,
                        codigoInterno = x.Key.CodigoInterno,
                        nome = x.Key.Descricao,
                        preco = x.Key.PrecoUnitario,
                        quantidade = x.Sum(y => y.Quantidade),
                        total = x.Sum(y => y.Total),
                        idEmpresa = empresa.idEmpresa,
                        nomeEmpresa = empresa.nome,
                        cpfCnpj = empresa.cpfCnpj,
                        percDescontoRateado = (x.Sum(y => y.TotalOutrasDespesas) - x.Sum(y => y.TotalDesconto)) != 0 ? (x.Sum(y => y.TotalOutrasDespesas) + x.Sum(y => y.TotalDesconto)) / (x.Sum(y => y.TotalOutrasDespesas) - x.Sum(y => y.TotalDesconto)) : 0,
                        percFreteRateado = (x.Sum(y => y.TotalOutrasDespesas) - x.Sum(y => y.TotalDesconto)) != 0 ? 0 : 0,
                        precoLiquido = x.Sum(y => y.Quantidade) != 0 ? ((x.Sum(y => y.TotalOutrasDespesas) - x.Sum(y => y.TotalDesconto)) / x.Sum(y => y.Quantidade)) : 0,
                        totalRateado = (x.Sum(y => y.TotalOutrasDespesas) - x.Sum(y => y.TotalDesconto)),
                        baseIcmsStRetido = 0,
                        custoContabilUnitario = 0,
                        aliquotaIcmsStRetido = 0,
                        valorIcmsStRetido = 0,
                        baseIcmsNormalStRetido = 0,
                        aliquotaIcmsNormalStRetido = 0,
                        valorIcmsNormalStRetido = 0,
                        cstPis = 0,
                        baseCalculoPis = 0,
                        percAliquotaPis = 0,
                        valorPis = 0,
                        cstCofins = 0,
                        baseCalculoCofins = 0,
                        percAliquotaCofins = 0,
                        valorCofins = 0
                    }));

                }
                else
                {
                    // Without the price in the key, all sales of a product fall into one row, and
                    // preco becomes the weighted average of summed Total over summed quantity. For
                    // example, totals 30 and 24 over quantities 3 and 2 give 54 / 5 = 10.8.
                    itensFinais.AddRange(itens
                        .Select(item => new
                        {
                            ProdutoServicoEmpresaReferencia = item.ProdutoServicoEmpresaReferencia,
                            CodigoInterno = item.ProdutoServico.CodigoInterno,
                            Descricao = item.ProdutoServico.Descricao,
                            Quantidade = item.Quantidade,
                            PrecoUnitario = item.PrecoUnitario,
                            TotalDesconto = item.TotalDesconto,
                            Total = item.Total,
                            TotalBruto = item.TotalBruto,
                            EstoqueMovimentacao = item.To<IItemDocumentoFiscalProduto>()?.EstoqueMovimentacao,
                            TotalOutrasDespesas = item.TotalOutrasDespesas
                        })
                    .GroupBy(g => new { g.ProdutoServicoEmpresaReferencia, g.CodigoInterno, g.Descricao })
                    .Select(x => new ItemMovimentadoDto
                    {
                        idProdutoServico = x.Key.ProdutoServicoEmpresaReferencia,
                        codigoInterno = x.Key.CodigoInterno,
                        nome = x.Key.Descricao,
                        preco = x.Sum(y => y.Total) / x.Sum(y => y.Quantidade),
                        quantidade = x.Sum(y => y.Quantidade),
                        total = x.Sum(y => y.Total),
                        idEmpresa = empresa.idEmpresa,
                        nomeEmpresa = empresa.nome,
                        cpfCnpj = empresa.cpfCnpj,
                        percDescontoRateado = (x.Sum(y => y.TotalOutrasDespesas) - x.Sum(y => y.TotalDesconto)) != 0 ? (x.Sum(y => y.TotalOutrasDespesas) + x.Sum(y => y.TotalDesconto)) / (x.Sum(y => y.TotalOutrasDespesas) - x.Sum(y => y.TotalDesconto)) : 0,
                        percFreteRateado = (x.Sum(y => y.TotalOutrasDespesas) - x.Sum(y => y.TotalDesconto)) != 0 ? 0 : 0,
                        precoLiquido = x.Sum(y => y.Quantidade) != 0 ? ((x.Sum(y => y.TotalOutrasDespesas) - x.Sum(y => y.TotalDesconto)) / x.Sum(y => y.Quantidade)) : 0,
                        totalRateado = (x.Sum(y => y.TotalOutrasDespesas) - x.Sum(y => y.TotalDesconto)),
                        baseIcmsStRetido = 0,
                        custoContabilUnitario = 0,
                        aliquotaIcmsStRetido = 0,
                        valorIcmsStRetido = 0,
                        baseIcmsNormalStRetido = 0,
                        aliquotaIcmsNormalStRetido = 0,
                        valorIcmsNormalStRetido = 0,
                        cstPis = 0,
                        baseCalculoPis = 0,
                        percAliquotaPis = 0,
                        valorPis = 0,
                        cstCofins = 0,
                        baseCalculoCofins = 0,
                        percAliquotaCofins = 0,
                        valorCofins = 0
                    }));

                }
            }
            // Rows from all companies are returned together, each carrying the idEmpresa,
            // nomeEmpresa and cpfCnpj of its company. In both branches totalRateado is the summed
            // TotalOutrasDespesas minus the summed TotalDesconto, and precoLiquido is that
            // difference divided by the summed quantity, or 0 when the quantity is 0. For example,
            // 5 of other expenses and 2 of discount over 3 units give totalRateado 3 and
            // precoLiquido 1.
            return itensFinais;
        }
    }
}
