/*
 * Builds a report of sold items grouped by issuing company. It first chooses the products to
 * filter on, then nests several movement specifications, loads the matching movements and splits
 * them by the company's PessoaReferencia. For each company, it merges the items into
 * ItemMovimentadoDto rows keyed by product and unit price. The rows from all companies end up in
 * one flat list, in company order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Core;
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
        /// When consolidado is false, only active movements of the user's company
        /// (usuarioIdentity.IdEmpresa) are searched; when true, active movements of every company
        /// are included and later split per company.
        /// </summary>
        public IEnumerable<ItemMovimentadoDto> ObterItensVendidosPorPessoa(DateTime dataInicial, DateTime dataFinal, TipoProdutoServico tipo, bool consolidado, string pessoaReferencia, int origemMovimentacao, string produtoServicoReferencia, CodigoDescricaoDto situacaoMovimentacao, int naturezaOperacao, IUsuarioIdentity usuarioIdentity)
        {
            var produtosServicos = new List<ProdutoServico>();

            // A given product reference takes priority and tipo is then ignored; with no
            // reference, every product of the requested tipo becomes part of the filter.
            if (!HelperString.IsNullOrEmpty(produtoServicoReferencia))
                produtosServicos.Add(_produtoServicoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(produtoServicoReferencia)));
            else
                produtosServicos.AddRange(_produtoServicoRepositoryRead.Find(ProdutoServicoSpecifications.PorTipo(tipo)));

            // Each specification wraps the one passed to it, so the filters stack from the inside
            // out: active/company base, person, situation code, emission date range, product ids,
            // origin, and finally the outermost wrapper.
            var specification = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                MovimentacaoSpecification.PorOrigem(
                    MovimentacaoSpecification.PorProdutoServicoReferencia(
                        MovimentacaoSpecification.PorDataHoraEmissao(
                            MovimentacaoSpecification.PorSituacao(
                                MovimentacaoSpecification.PorPessoa
                                (
                                    !consolidado
                                        ? EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)
                                        : EntitySpecification<Movimentacao>.Ativo(),
                                     pessoaReferencia
                                ),
                                situacaoMovimentacao.Codigo
                            ),
                            dataInicial, dataFinal
                        ),
                        produtosServicos.Select(x => x.Id).ToArray()
                    ),
                    origemMovimentacao
                )
            );

            // The nature-of-operation filter is added only for positive values; zero or a negative
            // number leaves it out.
            if (naturezaOperacao > 0)
                specification = MovimentacaoSpecification.PorNaturezaOperacao(specification, naturezaOperacao);

            var movimentacoes = _movimentacaoRepositoryRead.Find(specification);

            // Name and CPF/CNPJ come from the last movement in each company group, so if those
            // fields differ between movements of the same company, the last one seen is used.
            var empresas = movimentacoes.GroupBy(movimentacao => new
            {
                movimentacao.Empresa.PessoaReferencia
            })
            .Select(x => new
            {
                x.Last().Empresa.CpfCnpjFormatado,
                x.Last().Empresa.Nome,
                x.Key.PessoaReferencia
            })
            .ToListEmptyWhenNull();

            var itensMovimentados = new List<ItemMovimentadoDto>();

            foreach (var empresa in empresas)
            {
                // Items are taken again from the full movement set for each company, keeping only
                // that company's movements.
                var itens = movimentacoes.Where(q => q.Empresa.PessoaReferencia == empresa.PessoaReferencia).SelectMany(x => x.Itens);
                var itensSaidaCombustivel = itens.OfType<IItemSaidaCombustivel>().ToListEmptyWhenNull();
                var abastecimentos = _abastecimentoRepositoryRead.GetIn(x => x.Abastecimento.Id, itensSaidaCombustivel.Select(x => x.AbastecimentoReferencia));

                // Rows are keyed by product reference, code, description and unit price, so one
                // product sold at 5.00 and at 5.50 gives two rows. Two sales of 2 and 3 units at
                // 5.00 merge into one row with Quantidade 5. Net total per item is Total -
                // TotalDesconto + TotalOutrasDespesas, so 100 - 10 + 5 gives 95.
                // EstoqueMovimentacao takes the first non-null value in the group and stays null
                // when every item's conversion gives null.
                itensMovimentados.AddRange(
                    itens.Select(item => new
                    {
                        item.ProdutoServicoEmpresaReferencia,
                        item.ProdutoServico.CodigoInterno,
                        item.ProdutoServico.Descricao,
                        item.Quantidade,
                        item.PrecoUnitario,
                        item.TotalDesconto,
                        item.Total,
                        HelperObject.To<IItemDocumentoFiscalProduto>(item)?.EstoqueMovimentacao,
                        item.TotalOutrasDespesas
                    })
                    .GroupBy(g => new
                    {
                        g.ProdutoServicoEmpresaReferencia,
                        g.CodigoInterno,
                        g.Descricao,
                        g.PrecoUnitario
                    })
                    .Select(x => new ItemMovimentadoDto
                    {
                        ProdutoServicoEmpresaReferencia = x.Key.ProdutoServicoEmpresaReferencia,
                        CodigoInterno = x.Key.CodigoInterno,
                        Descricao = x.Key.Descricao,
                        Quantidade = x.Sum(y => y.Quantidade),
                        PrecoUnitario = x.Key.PrecoUnitario,

                        TotalLiquido = x.Sum(y => y.Total - y.TotalDesconto + y.TotalOutrasDespesas),
                        EstoqueMovimentacao = x.Select(y => y.EstoqueMovimentacao).FirstOrDefault(y => y != null)
                    })
                );
            }

            // When no movement matches, there are no companies and the list comes back empty
            // rather than null.
            return itensMovimentados;
        }
    }
}
