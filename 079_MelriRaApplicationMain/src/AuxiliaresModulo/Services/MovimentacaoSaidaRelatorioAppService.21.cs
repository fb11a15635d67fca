/*
 * Builds a synthetic sales summary by combining movement specifications into one filter, loading
 * the matching movements and keeping those whose auxiliary-document items all move both stock and
 * finance. When a user reference is given, it keeps only movements that this user finalized. Each
 * movement that remains becomes a row of totals plus its payment installments. The rows are then
 * added up into grand totals and into per-payment-species sums, so the steps must run in the order
 * filter, fetch, project, aggregate.
 */
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using MelriRa.Domain.Core;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {


        public DadosRelatorioResumoVendasSinteticoDto ResumoVendasSintetico(DateTime dataInicial, DateTime dataFinal, string usuarioReferencia, string pessoaReferencia, string vendedorReferencia, int origemMovimentacao, int situacaoMovimentacao, IUsuarioIdentity usuarioIdentity)
        {
            // Each specification wraps the one inside it and adds one condition. The innermost
            // limits results to active movements of the caller's company, and the later layers add
            // emission date range, seller, person, origin, situation, non-return operation nature
            // and the electronic consumer invoice rule.
            var filtro = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                         MovimentacaoSpecification.PorNaturezaOperacaoDiferenteDevolucao(
                         MovimentacaoSpecification.PorSituacao(
                         MovimentacaoSpecification.PorOrigem(
                         MovimentacaoSpecification.PorPessoa(
                         MovimentacaoSpecification.PorVendedor(
                         MovimentacaoSpecification.PorDataHoraEmissao(
                         EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa),
                                                                                      dataInicial, dataFinal),
                                                                                      vendedorReferencia), pessoaReferencia),
                                                                                      origemMovimentacao), situacaoMovimentacao)));

            // The repository is queried only once, and both branches below filter this same result
            // in memory.
            var movimentacoes = _movimentacaoRepositoryRead.Find(filtro);

            List<VendasPorOperadorMovimentacaoDto> vendasPorOperador;
            // A null or empty user reference skips the history check, so movements count no matter
            // who finalized them.
            if (string.IsNullOrEmpty(usuarioReferencia))
            {
                // All() is true when a movement has no IItemDocumentoAuxiliar items, so such
                // movements are kept. A missing OperacaoFiscal counts as false and drops the
                // movement. When a seller is given, only TotalLiquido is limited to that seller's
                // items. TotalProdutos, TotalServicos, TotalDesconto and Total stay whole-movement
                // figures.
                vendasPorOperador = movimentacoes.Where(a => a.Itens.OfType<IItemDocumentoAuxiliar>().All(x => (x.OperacaoFiscal?.MovimentaEstoque ?? false) && (x.OperacaoFiscal?.MovimentaFinanceiro ?? false))).Select(movimentacao => new VendasPorOperadorMovimentacaoDto
                {
                    TotalProdutos = movimentacao.TotalProdutos,
                    TotalServicos = movimentacao.TotalServicos,
                    TotalDesconto = movimentacao.TotalDescontos,
                    TotalLiquido = string.IsNullOrEmpty(vendedorReferencia)
                                    ? movimentacao.Itens.Sum(y => y.TotalLiquido)
                                    : movimentacao.Itens.Where(a => a.VendedorReferencia.Equals(MongoDB.Bson.ObjectId.Parse(vendedorReferencia))).Sum(y => y.TotalLiquido),
                    Total = movimentacao.Total,
                    EspeciesRecebimento = movimentacao.To<IMovimentacaoEfetivacao>().PagamentoRecebimento.Parcelas.Select(
                        parcela => new VendasPorOperadorEspecieRecebimentoDto
                        {
                            Especie = parcela.EspeciePagamento.Descricao,
                            Valor = parcela.Valor
                        })
                })
                                        .ToListEmptyWhenNull();
            }
            else
            {
                // ObjectId.Parse throws a FormatException if the reference is not a valid
                // ObjectId.
                var usuario = _usuarioRepositoryRead.GetById(MongoDB.Bson.ObjectId.Parse(usuarioReferencia));
                vendasPorOperador = movimentacoes.Where(
                a =>
                    a.Itens.OfType<IItemDocumentoAuxiliar>()
                        .All(x => (x.OperacaoFiscal?.MovimentaEstoque ?? false) && (x.OperacaoFiscal?.MovimentaFinanceiro ?? false))).Where(movimentacao =>
                        {
                            // FirstOrDefault(...) != null works like Any. A history entry matches
                            // when its user name equals the user's Nome or AcessoAlternativo,
                            // ignoring case through ToLower, and its situation code is Finalizado.
                            return movimentacao.Historicos.FirstOrDefault(
                                x =>
                                    (x.NomeUsuario.ToLower().Equals(usuario.Nome.ToLower()) || x.NomeUsuario.ToLower().Equals(usuario.AcessoAlternativo.ToLower())) &&
                                    x.SituacaoMovimentacao.Codigo ==
                                    (int) EnumSituacaoMovimentacao.Finalizado) != null;
                        })
                .Select(movimentacao => new VendasPorOperadorMovimentacaoDto
                {
                    TotalProdutos = movimentacao.TotalProdutos,
                    TotalServicos = movimentacao.TotalServicos,
                    TotalDesconto = movimentacao.TotalDescontos,
                    TotalLiquido = string.IsNullOrEmpty(vendedorReferencia)
                                   ? movimentacao.Itens.Sum(y => y.TotalLiquido)
                                   : movimentacao.Itens.Where(a => a.VendedorReferencia.Equals(MongoDB.Bson.ObjectId.Parse(vendedorReferencia))).Sum(y => y.TotalLiquido),
                    Total = movimentacao.Total,
                    EspeciesRecebimento = movimentacao.To<IMovimentacaoEfetivacao>().PagamentoRecebimento.Parcelas.Select(
                        parcela => new VendasPorOperadorEspecieRecebimentoDto
                        {
                            Especie = parcela.EspeciePagamento.Descricao,
                            Valor = parcela.Valor
                        })
                })
                                        .ToListEmptyWhenNull();
            }

            // EspeciesRecebimento is a deferred Select, so the installments are read here. They
            // are flattened across all rows and summed by species description. For example,
            // installments A 10, A 15 and B 20 give A 25 and B 20.
            var especies = vendasPorOperador.SelectMany(x => x.EspeciesRecebimento).GroupBy(x => x.Especie).Select(especieGroup => new VendasPorOperadorEspecieRecebimentoDto
            {
                Especie = especieGroup.Key,
                Valor = especieGroup.Sum(x => x.Valor)
            }).ToListEmptyWhenNull();

            // Sum over an empty list gives zero, so no matching movements means a report of all
            // zeros. With a seller filter, TotalLiquido can be smaller than Total minus discounts,
            // because only TotalLiquido was narrowed.
            var total = new DadosRelatorioResumoVendasSinteticoTotalDto
            {
                TotalProdutos = vendasPorOperador.Sum(x => x.TotalProdutos),
                TotalServicos = vendasPorOperador.Sum(x => x.TotalServicos),
                TotalDesconto = vendasPorOperador.Sum(x => x.TotalDesconto),
                TotalLiquido = vendasPorOperador.Sum(x => x.TotalLiquido),
                Total = vendasPorOperador.Sum(x => x.Total)
            };

            // The result carries only the aggregated totals and species sums, not the per-movement
            // rows.
            return new DadosRelatorioResumoVendasSinteticoDto
            {
                DadosRelatorioResumoVendasSinteticoTotalDto = total,
                ResumoEspecies = especies
            };
        }
    }
}
