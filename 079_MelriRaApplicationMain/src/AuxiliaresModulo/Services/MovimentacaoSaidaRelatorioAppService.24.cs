/*
 * Builds report data for auxiliary sales documents: a list of pending documents by forecast date,
 * and a filtered period report with grouped totals. Both methods compose a
 * MovimentacaoSpecification chain, always narrowed by the user's company, and query it through
 * _movimentacaoRepositoryRead.Find. They then project each result into a
 * DocumentoAuxiliarPeriodoMovimentacaoDto with the same core fields. The period method then builds
 * its item, situation, status and payment summaries from the mapped rows and from the queried
 * entities.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.StatusDavOs;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {

        public DocumentosAuxiliaresPorPeriodoDto DavOuDavOsOuOrcamentoPendentePorVencimento(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            // Each specification call takes the previous one and returns a new one. The chain
            // starts from the company, adds the DocumentoAuxiliarVenda type, then the OrPorTipo
            // calls for DocumentoAuxiliarVendaOrdemServico and Orcamento. It then adds the
            // forecast date range and the waiting situation.
            var filters = MovimentacaoSpecification.PorSituacaoAguardando(
                MovimentacaoSpecification.PorDataPrevisao(
                    MovimentacaoSpecification.OrPorTipo<Orcamento>(MovimentacaoSpecification.OrPorTipo<DocumentoAuxiliarVendaOrdemServico>(
                        MovimentacaoSpecification.PorTipo<DocumentoAuxiliarVenda>(MovimentacaoSpecification.PorEmpresa(usuarioIdentity.IdEmpresa)))),
                    dataInicial, dataFinal));

            // The client name goes through RemoverCaracteresNaoImprimiveis. DataPrevisao falls
            // back to the emission date when To<DocumentoAuxiliarVenda>() yields null. Pagamento
            // joins the distinct payment types of the parcels with "/": parcels of Dinheiro,
            // Cartao and Dinheiro give "Dinheiro/Cartao". Documents that are not
            // IMovimentacaoPagamentoRecebimento get an empty string.
            var movimentacoes = _movimentacaoRepositoryRead.Find(filters).Select(movimentacao => new DocumentoAuxiliarPeriodoMovimentacaoDto
            {
                MovimentacaoReferencia = movimentacao.Id.ToString(),
                Numero = movimentacao.Numero,
                Cliente = movimentacao.Pessoa.Nome.RemoverCaracteresNaoImprimiveis(),
                Data = movimentacao.DataHoraEmissao,
                DataPrevisao = movimentacao.To<DocumentoAuxiliarVenda>()?.DataHoraPrevisao ?? movimentacao.DataHoraEmissao,
                TotalProdutos = movimentacao.TotalProdutos,
                Situacao = movimentacao.Situacao.Descricao,
                Pagamento = movimentacao.Is<IMovimentacaoPagamentoRecebimento>() 
                    ? String.Join("/", movimentacao.To<IMovimentacaoPagamentoRecebimento>().PagamentoRecebimento.Parcelas.Select(parcela => parcela.EspeciePagamento.Descricao).Distinct()) 
                    : String.Empty,
                Total = movimentacao.Total,
                TipoMovimentacao = HelperEnum.RetornarDescricao(movimentacao.Tipo)
            }).ToListEmptyWhenNull();

            // Only Movimentacoes is filled here, and the summary lists are left unset.
            return new DocumentosAuxiliaresPorPeriodoDto
            {
                Movimentacoes = movimentacoes
            };
        }

        public DocumentosAuxiliaresPorPeriodoDto DavOsPorPeriodo(CodigoDescricaoDto situacaoMovimentacao, int tipoFiltroData, DateTime dataInicial, DateTime dataFinal,
            int codigoStatus, int codigoAtendimento, string pessoaReferencia, string vendedorReferencia, CodigoDescricaoDto tipoDavOs, IUsuarioIdentity usuarioIdentity)
        {
            // The status is resolved from its code before the chain is built, because
            // PorStatusDavOs needs the object and not the code.
            var status = StatusDocumentosAuxiliaresOrdensServicos.ObterPorCodigo(codigoStatus);

            // The base chain runs from the inside out: active documents, then the responsible
            // seller, DAV origin, DAV-OS status and person.
            var filters = MovimentacaoSpecification.PorPessoa(MovimentacaoSpecification.PorStatusDavOs(MovimentacaoSpecification.PorOrigem(
                MovimentacaoSpecification.PorVendedorResponsavelDavOs(MovimentacaoSpecification.Ativo(), vendedorReferencia), TipoOrigem.DAV), status), pessoaReferencia);

            // The codes act as "no filter" markers: a tipoDavOs code of 99 skips the type filter,
            // and a codigoAtendimento of -1 skips the service filter.
            if (!tipoDavOs.Codigo.Equals(99))
                filters = MovimentacaoSpecification.PorTipoDavOs(filters, tipoDavOs.Codigo);
            if (!codigoAtendimento.Equals(-1))
                filters = MovimentacaoSpecification.PorAtendimento(filters, codigoAtendimento);
            
            // tipoFiltroData chooses the date filter: 1 filters by forecast date and 2 by emission
            // date, both ending at dataFinal.ToFinalDia(). The value 3 is handled after the query,
            // and any other value applies no date filter.
            if (tipoFiltroData == 1)
                filters = MovimentacaoSpecification.PorDataPrevisao(filters, dataInicial, dataFinal.ToFinalDia());
            if (tipoFiltroData == 2)
                filters = MovimentacaoSpecification.PorDataEmissao(filters, dataInicial, dataFinal.ToFinalDia());

            filters = MovimentacaoSpecification.PorSituacao(filters, situacaoMovimentacao.Codigo);

            // The company filter is applied last, wrapping everything built above.
            var movimentacoes = _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorEmpresa(filters, usuarioIdentity.IdEmpresa));

            // For date type 3, results that are not DocumentoAuxiliarVendaOrdemServico are
            // dropped. Rows without ProducaoPrevisao are also dropped, and the range check
            // includes both ends.
            if (tipoFiltroData == 3)
                movimentacoes = movimentacoes.OfType<DocumentoAuxiliarVendaOrdemServico>().Where(davOs => davOs.ProducaoPrevisao != null && davOs.ProducaoPrevisao >= dataInicial && davOs.ProducaoPrevisao <= dataFinal.ToFinalDia());

            var movimentacoesMap = movimentacoes.Select(movimentacao => new DocumentoAuxiliarPeriodoMovimentacaoDto
            {
                MovimentacaoReferencia = movimentacao.Id.ToString(),
                Numero = movimentacao.Numero,
                Cliente = movimentacao.Pessoa.Nome.RemoverCaracteresNaoImprimiveis(),
                Data = movimentacao.DataHoraEmissao,
                DataPrevisao = movimentacao.To<DocumentoAuxiliarVenda>()?.DataHoraPrevisao ?? movimentacao.DataHoraEmissao,
                TotalProdutos = movimentacao.TotalProdutos,
                Situacao = movimentacao.Situacao.Descricao,
                Total = movimentacao.Total
            }).ToListEmptyWhenNull();

            // Items with the StatusCustomizado status are grouped by Codigo and CodigoKit. Each
            // group sums Quantidade and takes Descricao and EUN from its first item, so two rows
            // of code 10 without a kit, with quantities 2 and 3, give one row with 5.
            var itensAcumulados = movimentacoesMap.SelectMany(movimentacao => movimentacao.Itens).Where(item => item.Status ==
                StatusDocumentosAuxiliaresOrdensServicos.StatusCustomizado).
                GroupBy(item => new { item.Codigo, item.CodigoKit }).Select(item => new DocumentoAuxiliarPorPeriodoItemAcumuladoDto
                {
                    Codigo = item.Key.Codigo,
                    CodigoKit = item.Key.CodigoKit,
                    Descricao = item.First().Descricao,
                    Quantidade = item.Sum(itemFiltrado => itemFiltrado.Quantidade),
                    EUN = item.First().EUN
                }).ToListEmptyWhenNull();

            // This uses the same grouping as above, restricted to items whose status is Cancelado.
            var itensAcumuladosCancelados = movimentacoesMap.SelectMany(movimentacao => movimentacao.Itens).Where(item => item.Status ==
                StatusDocumentosAuxiliaresOrdensServicos.Cancelado).
                GroupBy(item => new { item.Codigo, item.CodigoKit }).Select(item => new DocumentoAuxiliarPorPeriodoItemAcumuladoDto
                {
                    Codigo = item.Key.Codigo,
                    CodigoKit = item.Key.CodigoKit,
                    Descricao = item.First().Descricao,
                    Quantidade = item.Sum(itemFiltrado => itemFiltrado.Quantidade),
                    EUN = item.First().EUN
                }).ToListEmptyWhenNull();

            // Per situation, Quantidade counts documents. Total sums item totals while leaving out
            // cancelled items, so a document with items of 50 and a cancelled 20 adds 50.
            var resumoSituacoes = movimentacoesMap.GroupBy(movimentacao => movimentacao.Situacao)
                                  .Select(grupo => new DocumentoAuxiliarPorPeriodoSituacaoAcumuladoDto
                                  {
                                      Descricao = grupo.Key,
                                      Quantidade = grupo.Count(),
                                      Total = grupo.Sum(movimentacao => movimentacao.Itens.Where(item => item.Status != StatusDocumentosAuxiliaresOrdensServicos.Cancelado).Sum(item => item.Total))
                                  }).ToListEmptyWhenNull();

            // Unlike the situation summary, Total here sums each document's own Total field.
            var resumoStatus = movimentacoesMap.GroupBy(movimentacao => movimentacao.Status)
                               .Select(grupo => new DocumentoAuxiliarPorPeriodoSituacaoAcumuladoDto
                               {
                                   Descricao = grupo.Key,
                                   Quantidade = grupo.Count(),
                                   Total = grupo.Sum(movimentacao => movimentacao.Total)
                               }).ToListEmptyWhenNull();

            // This works on the queried entities rather than the mapped rows, and keeps only those
            // that carry payment data. Parcels are grouped by payment type: three Boleto parcels
            // of 100 give Quantidade 3 and Total 300.
            var resumoPagamentos = movimentacoes.OfType<IMovimentacaoPagamentoRecebimento>().SelectMany(movimentacao =>
                movimentacao.PagamentoRecebimento.Parcelas).ToListEmptyWhenNull().GroupBy(parcela => parcela.EspeciePagamento.Descricao).
                Select(grupo => new DocumentosAuxiliaresPorPeriodoResumoPagamentosDto
                {
                    Descricao = grupo.Key,
                    Quantidade = grupo.Count(),
                    Total = grupo.Sum(parcela => parcela.Valor)
                }).ToListEmptyWhenNull();

            return new DocumentosAuxiliaresPorPeriodoDto
            {
                Movimentacoes = movimentacoesMap,
                ItensAcumulados = itensAcumulados,
                ItensAcumuladosCancelados = itensAcumuladosCancelados,
                ResumoPagamentos = resumoPagamentos,
                ResumoSituacoes = resumoSituacoes,
                ResumoStatus = resumoStatus
            };
        }
    }
}
