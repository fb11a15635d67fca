/*
 * Builds a report for a semicolon-separated list of document numbers, limited to the user's
 * company and, for three movement types, to the matching origin. Each number is queried
 * separately, and all results are pooled into one list of movements. That list is projected into
 * per-document DTOs that keep only non-cancelled items. Three summaries are then derived: item
 * totals grouped by code and description, a document count per situation, and payment totals per
 * payment species. All four collections are returned together in one period DTO.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Compras;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extensions.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {

        public DocumentosAuxiliaresPorPeriodoDto DavOuPreVendaOuOrcamentoPorNumero(TipoMovimentacao tipoMovimentacao, String numeracoesEspecificas, IUsuarioIdentity usuarioIdentity)
        {
            // An empty entry, such as the one after a trailing ';', is parsed like any other text
            // and then dropped by the zero check below.
            var numeracoes = numeracoesEspecificas.Split(';').ToListEmptyWhenNull();
            var movimentacoes = new List<Movimentacao>();

            foreach (var numeracao in numeracoes)
            {
                // A failed parse leaves numero at 0, so non-numeric entries and a literal "0" are
                // both skipped.
                long numero; Int64.TryParse(numeracao, out numero);
                if (numero == 0)
                    continue;

                // There is no de-duplication across entries, so "5;5" runs the query twice and
                // adds document 5 twice to every total.
                var specification = MovimentacaoSpecification.PorNumero(MovimentacaoSpecification.PorEmpresa(usuarioIdentity.IdEmpresa), numero);

                // Any type other than these three keeps only the company and number filters, so
                // documents of every origin with that number are included.
                switch (tipoMovimentacao)
                {
                    case TipoMovimentacao.Pedido:
                        specification = MovimentacaoSpecification.PorOrigem(specification, (byte)MovimentacaoOrigem.Pedido); break;
                    case TipoMovimentacao.DocumentoAuxiliarVenda:
                        specification = MovimentacaoSpecification.PorOrigem(specification, (byte)MovimentacaoOrigem.DocumentoAuxiliarVenda); break;
                    case TipoMovimentacao.NotaFiscalServicoEletronica:
                        specification = MovimentacaoSpecification.PorOrigem(specification, (byte)MovimentacaoOrigem.NotaFiscalServicoEletronica); break;
                }

                movimentacoes.AddRange(_movimentacaoRepositoryRead.Find(specification));
            }

            // Cancelled items are removed here, before the per-document Itens and the accumulated
            // item totals are built, but the document Total is copied unchanged from the movement.
            List<DocumentoAuxiliarPeriodoMovimentacaoDto> movimentacoesDto = movimentacoes
                .Select(movimentacao => new { movimentacao, itens = movimentacao.Itens.Where(i => !i.Cancelado) })
                .Select(a => new DocumentoAuxiliarPeriodoMovimentacaoDto
                {
                    Numero = a.movimentacao.Numero,
                    Cliente = a.movimentacao.Pessoa.Nome.RemoverCaracteresNaoImprimiveis(),
                    Data = a.movimentacao.DataHoraEmissao,

                    DataPrevisao = (a.movimentacao.To<DocumentoAuxiliarVenda>() as DocumentoAuxiliarPrevisao)?.DataHoraPrevisao ?? a.movimentacao.DataHoraEmissao,

                    TotalProdutos = a.movimentacao.TotalProdutos,

                    Situacao = a.movimentacao.Situacao.Descricao,

                    Pagamento = a.movimentacao.Is<IMovimentacaoPagamentoRecebimento>()
                        ? String.Join("/", a.movimentacao.To<IMovimentacaoPagamentoRecebimento>().PagamentoRecebimento.Parcelas.Select(parcela => parcela.EspeciePagamento.Descricao).Distinct())
                        : String.Empty,

                    Itens = a.itens.ToListEmptyWhenNull().Select(item => new DocumentoAuxiliarPeriodoItemDto
                    {
                        CodigoInterno = item.ProdutoServico.CodigoInterno,
                        Descricao = item.ProdutoServico.Descricao,
                        Quantidade = item.Quantidade,
                        Preco = item.PrecoUnitario,
                        Total = item.Total
                    }),

                    Total = a.movimentacao.Total,
                }).ToListEmptyWhenNull();

            // The grouping key is code plus description, e.g. item X with quantity 2 and total 10
            // in one document and quantity 3 and total 15 in another becomes quantity 5, total 25.
            var itensAcumulados = movimentacoesDto.SelectMany(x => x.Itens)
                .GroupBy(g => new { g.CodigoInterno, g.Descricao })
                .Select(s => new DocumentoAuxiliarPorPeriodoItemAcumuladoDto
                {
                    CodigoInterno = s.Key.CodigoInterno,
                    Descricao = s.Key.Descricao,
                    Quantidade = s.Sum(x => x.Quantidade),
                    Total = s.Sum(x=>x.Total)
                }).ToListEmptyWhenNull();

            // Counts documents, not items, for each situation description.
            var resumoSituacoes = movimentacoesDto.GroupBy(g => new { g.Situacao })
                .Select(s => new DocumentoAuxiliarPorPeriodoSituacaoAcumuladoDto
                {
                    Situacao = s.Key.Situacao,
                    Quantidade = s.Count()
                }).ToListEmptyWhenNull();

            // Reads the raw movements and sums every parcel Valor per species, so it can differ
            // from the sum of document totals.
            var resumoPagamentos = movimentacoes.OfType<IMovimentacaoPagamentoRecebimento>()
                .SelectMany(movimentacao => movimentacao.PagamentoRecebimento.Parcelas).ToListEmptyWhenNull()
                .GroupBy(x => x.EspeciePagamento.Descricao)
                .Select(g => new DocumentosAuxiliaresPorPeriodoResumoPagamentosDto
                {
                    Descricao = g.Key,
                    Total = g.Sum(x => x.Valor)
                }).ToListEmptyWhenNull();

            return new DocumentosAuxiliaresPorPeriodoDto()
            {
                Movimentacoes = movimentacoesDto,
                ItensAcumulados = itensAcumulados,
                ResumoPagamentos = resumoPagamentos,
                ResumoSituacoes = resumoSituacoes
            };
        }
    }

}
