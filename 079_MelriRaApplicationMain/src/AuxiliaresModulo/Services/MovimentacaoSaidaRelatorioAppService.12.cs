/*
 * Builds two sales reports from outgoing movements. One is a flat list of sold items carrying
 * company and customer data. The other totals quantity and value per customer, company and
 * product. Each method builds a specification over active movements (limited to the user's company
 * unless consolidated), filtered by customer, status, origin, issue date and seven sale document
 * types, and optionally by operation nature. It then loads the movements and keeps only items that
 * are not cancelled and whose fiscal operation moves both stock and finances. Company name and
 * CNPJ are taken from the last movement of each company group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Returns one row per qualifying item, with rows grouped company by company; seller and
        /// product references narrow the movements in addition to the filters shared with the
        /// totalized report.
        /// </summary>
        public IEnumerable<ItemMovimentadoDto> ObterItensVendidosComDadosPessoa(DateTime dataInicial, DateTime dataFinal, TipoProdutoServico tipo, bool consolidado, CodigoDescricaoDto situacaoMovimentacao,
            CodigoDescricaoDto origemPesquisaMovimentacao, int naturezaOperacao, string pessoaReferencia, string vendedorReferencia, string produtoServicoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var produtosServicosSpecification = ProdutoServicoSpecifications.PorTipo(tipo);

            // A product reference replaces the type filter rather than adding to it, so a given
            // product is matched whatever its type.
            if (!string.IsNullOrEmpty(produtoServicoReferencia))
            {
                produtosServicosSpecification = ProdutoServicoSpecifications.PorProdutoServicoId(produtoServicoReferencia);
            }

            // Only the ids of these products are used, to restrict movements to those referencing
            // at least one of them.
            var produtosServicos = _produtoServicoRepositoryRead.Find(produtosServicosSpecification);

            // Reading from the innermost call outward: the active base (company-scoped when not
            // consolidated), then customer, seller, status, origin, issue date range and product
            // ids. These are ANDed with the OR chain of document types, then wrapped by
            // PorNaturezaOperacaoDiferenteDevolucao and
            // PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro.
            var specification = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                MovimentacaoSpecification.PorNaturezaOperacaoDiferenteDevolucao(
                    MovimentacaoSpecification.And(
                        MovimentacaoSpecification.PorProdutoServicoReferencia(
                            MovimentacaoSpecification.PorDataEmissao(
                            MovimentacaoSpecification.PorOrigem(
                                MovimentacaoSpecification.PorSituacao(
                                    MovimentacaoSpecification.PorVendedor(
                                        MovimentacaoSpecification.PorPessoa(!consolidado ? EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa) : EntitySpecification<Movimentacao>.Ativo(), pessoaReferencia), vendedorReferencia), situacaoMovimentacao.Codigo), origemPesquisaMovimentacao.Codigo), dataInicial, dataFinal), produtosServicos.Select(x => x.Id).ToArray()),
                                            MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(
                                                MovimentacaoSpecification.OrPorTipo<RegistroVenda>(
                                                    MovimentacaoSpecification.OrPorTipo<NotaFiscalServico>(
                                                        MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>(
                                                            MovimentacaoSpecification.OrPorTipo<NotaFiscalManual>(
                                                                MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(
                                                                    MovimentacaoSpecification.PorTipo<CupomFiscal>())))))))));

            // condição adicional
            if (naturezaOperacao > 0)
            {
                // Applied only for a positive nature; zero leaves movements of every nature in the
                // result.
                specification = MovimentacaoSpecification.PorNaturezaOperacao(specification, naturezaOperacao);
            }

            var movimentacoes = _movimentacaoRepositoryRead.Find(specification);

            var pessoas = _pessoaRepositoryRead.GetIn(x => x.Id, movimentacoes.Select(x => x.Pessoa.PessoaReferencia)).ToListEmptyWhenNull();

            // One entry per company reference; when movements of the same company disagree on name
            // or CNPJ, the last movement in the loaded order wins.
            var empresas = movimentacoes.GroupBy(movimentacao => new { movimentacao.Empresa.PessoaReferencia }).Select(x => new { empresaCnpj = x.Last().Empresa.CpfCnpjFormatado, empresaNome = x.Last().Empresa.Nome, empresaReferencia = x.Key.PessoaReferencia }).ToListEmptyWhenNull();

            var itensDto = new List<ItemMovimentadoDto>();

            foreach (var empresa in empresas)
            {
                // Movements are re-scanned for each company, so output order follows the company
                // groups first and the loaded order within each company.
                foreach (var movimentacao in movimentacoes.Where(x => x.EmpresaReferencia == empresa.empresaReferencia))
                {

                    // The nature check is repeated per item: with naturezaOperacao 0 every item
                    // passes, while with 5102 only items whose operation has CfopId 5102 are kept,
                    // even inside a movement that matched the filter.
                    var itens = movimentacao.Itens.OfType<IItemDocumentoFiscal>().Where(x => !x.Cancelado && x.OperacaoFiscal.MovimentaEstoque && x.OperacaoFiscal.MovimentaFinanceiro && (!naturezaOperacao.Equals(0) || x.OperacaoFiscal.CfopId == naturezaOperacao));

                    // Company name and CNPJ come from the group entry, not from the movement
                    // itself, while the customer document comes from the movement.
                    itensDto.AddRange(itens.Select(x => ConvertItemMovimentado(x, empresa.empresaNome, movimentacao.Pessoa.CpfCnpjFormatado, empresa.empresaCnpj)));
                }
            }

            return itensDto;
        }

        /// <summary>
        /// Totalizes sold items per customer and product; unlike the item list it takes no seller,
        /// product or product-type filter.
        /// </summary>
        public IEnumerable<ItemVendidoDto> ObterItensVendidosTotalizadosPorPessoa(DateTime dataInicial, DateTime dataFinal, bool consolidado, CodigoDescricaoDto situacaoMovimentacao, CodigoDescricaoDto origemPesquisaMovimentacao, int naturezaOperacao, string pessoaReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // Same chain as the item list minus the seller, product and devolução filters; the
            // optional nature filter below is the only nature restriction, since items are not
            // checked by CFOP here.
            var specification = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(MovimentacaoSpecification.And(MovimentacaoSpecification.PorDataEmissao(
            MovimentacaoSpecification.PorOrigem(
                MovimentacaoSpecification.PorSituacao(
                            MovimentacaoSpecification.PorPessoa(!consolidado ? EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa) : EntitySpecification<Movimentacao>.Ativo(), pessoaReferencia), situacaoMovimentacao.Codigo), origemPesquisaMovimentacao.Codigo), dataInicial, dataFinal),
                                    MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(
                                        MovimentacaoSpecification.OrPorTipo<RegistroVenda>(
                                            MovimentacaoSpecification.OrPorTipo<NotaFiscalServico>(
                                                MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>(
                                                    MovimentacaoSpecification.OrPorTipo<NotaFiscalManual>(
                                                        MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(
                                                            MovimentacaoSpecification.PorTipo<CupomFiscal>()))))))));

            // condição adicional
            if (naturezaOperacao > 0)
            {
                specification = MovimentacaoSpecification.PorNaturezaOperacao(specification, naturezaOperacao);
            }

            var movimentacoes = _movimentacaoRepositoryRead.Find(specification);

            // GroupBy guarantees unique keys for ToDictionary; each company reference maps to the
            // Empresa of its last movement.
            var empresasDict = movimentacoes.GroupBy(m => m.Empresa.PessoaReferencia).ToDictionary(g => g.Key, g => g.Last().Empresa);

            // Flattens items into rows, then groups them by customer name, customer CPF/CNPJ,
            // company name, company CNPJ and internal code. Barcode and description come from the
            // first row of each group, and quantity and total are summed. Preco is total divided
            // by quantity, with a divisor of 1 when quantity sums to zero. For example, totals 30
            // and 20 over quantities 2 and 3 give Preco 50 / 5 = 10. The result is a deferred LINQ
            // query, evaluated when the caller enumerates it.
            return movimentacoes.SelectMany(m =>
            {
                // The dictionary indexer throws KeyNotFoundException when a movement's
                // EmpresaReferencia is not among the grouped Empresa.PessoaReferencia keys.
                var empresa = empresasDict[m.EmpresaReferencia];

                // The null-conditional leaves the barcode null whenever To<ProdutoHistorico>()
                // yields null, and that null becomes an empty string in the output.
                return m.Itens.OfType<IItemDocumentoFiscal>()
                    .Where(i => !i.Cancelado && i.OperacaoFiscal.MovimentaEstoque && i.OperacaoFiscal.MovimentaFinanceiro)
                    .Select(item => new
                    {
                        codigoInterno = item.ProdutoServico.CodigoInterno,
                        codigoBarras = item.ProdutoServico.To<ProdutoHistorico>()?.CodigoBarras,
                        descricao = item.ProdutoServico.Descricao,
                        quantidade = item.Quantidade,
                        total = item.Total,
                        nomePessoa = m.Pessoa.Nome,
                        cpfCnpjPessoa = m.Pessoa.CpfCnpjFormatado,
                        empresaNome = empresa.Nome,
                        empresaCnpj = empresa.CpfCnpjFormatado
                    });

            }).GroupBy(x => new
            {
                x.nomePessoa,
                x.cpfCnpjPessoa,
                x.empresaNome,
                x.empresaCnpj,
                x.codigoInterno
            }).Select(g => new ItemVendidoDto
            {
                NomePessoa = g.Key.nomePessoa.ToStringEmptyWhenNull(),
                CpfCnpjPessoa = g.Key.cpfCnpjPessoa.ToStringEmptyWhenNull(),
                Empresa = g.Key.empresaNome.ToStringEmptyWhenNull(),
                CnpjEmpresa = g.Key.empresaCnpj.ToStringEmptyWhenNull(),
                CodigoInterno = g.Key.codigoInterno.ToStringEmptyWhenNull(),
                CodigoBarras = g.First().codigoBarras.ToStringEmptyWhenNull(),
                Descricao = g.First().descricao.ToStringEmptyWhenNull(),
                Quantidade = g.Sum(x => x.quantidade),
                Total = g.Sum(x => x.total),
                Preco = (g.Sum(x => x.total) / (g.Sum(x => x.quantidade) == 0 ? 1 : g.Sum(x => x.quantidade)))
            });
        }
    }
}
