/*
 * Builds a period report of DAV, pre-sale or quote movements for the user's company. It composes a
 * specification from the movement type, a date range, person, situation and optional brand, then
 * loads the matching movements once. Each movement is projected into a row with its items. From
 * those rows it derives item totals split into active and cancelled, a count per situation and a
 * payment total per payment kind, all returned in one DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Pedidos;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        #region DAV, Pré-venda e Orçamento Por Período

        /// <summary>
        /// tipoFiltroData selects the date field: 1 filters by forecast date and any other value,
        /// including the default 2, filters by emission date.
        /// </summary>
        public DocumentosAuxiliaresPorPeriodoDto DavOuPreVendaOuOrcamentoPorPeriodo(string marcaReferencia, CodigoDescricaoDto situacaoMovimentacao, TipoMovimentacao tipoMovimentacao,
            DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, string vendedorReferencia, IUsuarioIdentity usuarioIdentity, int tipoFiltroData = 2)
        {
            // Every later filter is chained onto this base, so only active movements can reach the
            // report.
            ISpecification<Movimentacao> specMovimentacao = EntitySpecification<Movimentacao>.Ativo();

            // Each known type adds its own responsible-seller filter and origin; any other
            // TipoMovimentacao value falls through with neither, leaving only the date, company,
            // person and situation filters.
            switch (tipoMovimentacao)
            {
                case TipoMovimentacao.Dav:
                    specMovimentacao = MovimentacaoSpecification.PorVendedorResponsavelDav(specMovimentacao, vendedorReferencia).PorOrigem(MovimentacaoOrigem.Dav);
                    break;
                case TipoMovimentacao.PréVenda:
                    specMovimentacao = MovimentacaoSpecification.PorVendedorResponsavelPreVenda(specMovimentacao, vendedorReferencia).PorOrigem(MovimentacaoOrigem.PreVenda);
                    break;
                case TipoMovimentacao.Orçamento:
                    specMovimentacao = MovimentacaoSpecification.PorVendedorResponsavelOrcamento(specMovimentacao, vendedorReferencia).PorOrigem(MovimentacaoOrigem.Orcamento);
                    break;
            }

            // ToFinalDia widens the end date, presumably to the end of that day, so movements
            // later on the final day stay in range.
            specMovimentacao = tipoFiltroData == 1
                ? specMovimentacao.PorDataPrevisao(dataInicial, dataFinal.ToFinalDia())
                : specMovimentacao.PorDataEmissao(dataInicial, dataFinal.ToFinalDia());

            // Company comes from the logged-in identity, while person and situation come from the
            // caller's arguments.
            specMovimentacao = specMovimentacao.PorEmpresa(usuarioIdentity.IdEmpresa)
                                    .PorPessoa(pessoaReferencia)
                                    .PorSituacao(situacaoMovimentacao.Codigo);

            // Starts empty so the item projection below can always read produtos; it is only
            // consulted when a brand is given.
            IEnumerable<ProdutoServico> produtos = new List<ProdutoServico>();
            if (!string.IsNullOrEmpty(marcaReferencia))
            {
                // The brand reference is parsed with TryParseReferencia before the product lookup;
                // movements are narrowed by product only when at least one product is found.
                produtos = _produtoServicoRepositoryRead.Find(ProdutoServicoSpecifications.AtivoPorMarca(marcaReferencia.TryParseReferencia()));
                if (produtos.Any())
                    specMovimentacao = specMovimentacao.PorProdutoServicoReferencia(produtos.Select(p => p.Id));
            }

            // The query runs here; everything after it works on this result in memory.
            var movimentacoes = _movimentacaoRepositoryRead.Find(specMovimentacao.PorEmpresa(usuarioIdentity.IdEmpresa));
            // With a brand, each row keeps only items whose product is among the brand's products;
            // without one, all items are kept.
            var movimentacoesPreenchidas = movimentacoes
                .Select(movimentacao => new
                {
                    movimentacao,
                    itens = string.IsNullOrEmpty(marcaReferencia)
                        ? movimentacao.Itens
                        : movimentacao.Itens.Where(i => i.ProdutoServico.ProdutoServicoReferencia.In(produtos.Select(p => p.Id).ToArray()))
                })
                .Select(a => new DocumentoAuxiliarPeriodoMovimentacaoDto
                {
                    Numero = a.movimentacao.Numero,
                    Cliente = a.movimentacao.Pessoa.Nome.RemoverCaracteresNaoImprimiveis(),
                    Data = a.movimentacao.DataHoraEmissao,
                    DataPrevisao = a.movimentacao.To<DocumentoAuxiliarVenda>()?.DataHoraPrevisao ?? a.movimentacao.DataHoraEmissao,
                    TotalProdutos = a.movimentacao.TotalProdutos,
                    Situacao = a.movimentacao.Situacao.Descricao,
                    Pagamento = a.movimentacao.Is<IMovimentacaoPagamentoRecebimento>()
                        ? string.Join("/", a.movimentacao.To<IMovimentacaoPagamentoRecebimento>().PagamentoRecebimento.Parcelas.Select(parcela => parcela.EspeciePagamento.Descricao).Distinct())
                        : string.Empty,
                    Itens = a.itens.Select(item => new DocumentoAuxiliarPeriodoItemDto
                    {
                        CodigoInterno = item.ProdutoServico.CodigoInterno,
                        Descricao = item.ProdutoServico.Descricao,
                        Quantidade = item.Quantidade,
                        Preco = item.PrecoUnitario,
                        Total = item.Total,
                        Cancelado = item.Cancelado
                    }),
                    Total = a.movimentacao.Total
                }).ToListEmptyWhenNull();

            // Sums non-cancelled items across all rows per code and description; for example, an
            // item with quantity 2 in one movement and 3 in another yields one line with quantity
            // 5 and the sum of both totals.
            var itensAcumulados = (from y in movimentacoesPreenchidas.SelectMany(x => x.Itens).Where(y => !y.Cancelado)
                                   group y by new { y.CodigoInterno, y.Descricao }
                into s
                                   select new DocumentoAuxiliarPorPeriodoItemAcumuladoDto
                                   {
                                       CodigoInterno = s.Key.CodigoInterno,
                                       Descricao = s.Key.Descricao,
                                       Quantidade = s.Sum(x => x.Quantidade),
                                       Total = s.Sum(x => x.Total)
                                   }
            ).ToListEmptyWhenNull();

            // Same grouping as above but only for cancelled items, so cancelled lines never
            // inflate the active totals.
            var itensAcumuladosCancelados = (from y in movimentacoesPreenchidas.SelectMany(x => x.Itens).Where(y => y.Cancelado)
                                             group y by new { y.CodigoInterno, y.Descricao }
                into s
                                             select new DocumentoAuxiliarPorPeriodoItemAcumuladoDto
                                             {
                                                 CodigoInterno = s.Key.CodigoInterno,
                                                 Descricao = s.Key.Descricao,
                                                 Quantidade = s.Sum(x => x.Quantidade),
                                                 Total = s.Sum(x => x.Total)
                                             }
            ).ToListEmptyWhenNull();

            // Counts rows per situation description; a period with four open and one closed
            // movement yields two entries, 4 and 1.
            var resumoSituacoes = (
                from g in movimentacoesPreenchidas
                group g by new { g.Situacao } into s
                select new DocumentoAuxiliarPorPeriodoSituacaoAcumuladoDto { Situacao = s.Key.Situacao, Quantidade = s.Count() }
                ).ToListEmptyWhenNull();

            // Parcels are taken from every loaded movement that carries payments, independent of
            // the brand filter on items.
            var parcelas = movimentacoes
                .OfType<IMovimentacaoPagamentoRecebimento>()
                .SelectMany(movimentacao => movimentacao.PagamentoRecebimento.Parcelas).ToListEmptyWhenNull();

            // Adds parcel values per payment kind description; two cash parcels of 10 and 15
            // produce one cash line of 25.
            var resumoPagamentos = (from parcela in parcelas
                                    group parcela by parcela.EspeciePagamento.Descricao into g
                                    select new DocumentosAuxiliaresPorPeriodoResumoPagamentosDto
                                    {
                                        Descricao = g.Key,
                                        Total = g.Sum(x => x.Valor)
                                    }
            ).ToListEmptyWhenNull();


            // Each collection comes from ToListEmptyWhenNull, so an empty period returns empty
            // lists in every field.
            return new DocumentosAuxiliaresPorPeriodoDto
            {
                Movimentacoes = movimentacoesPreenchidas,
                ItensAcumulados = itensAcumulados,
                ItensAcumuladosCancelados = itensAcumuladosCancelados,
                ResumoPagamentos = resumoPagamentos,
                ResumoSituacoes = resumoSituacoes
            };
        }
        #endregion
    }
}
