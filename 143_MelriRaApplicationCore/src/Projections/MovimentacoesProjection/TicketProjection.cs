/*
 * Converts ticket domain objects to DTOs and back. The ProjectedAsDto overloads walk a Ticket down
 * through its history, entries, detail, condition, items and products, and each one builds its own
 * DTO. The Ticket, history and entry collection methods return an empty list of the matching
 * null-object DTO when the input holds nothing. Morfar goes the other way: a fluent factory builds
 * the Ticket, and the Detalhe tree is rebuilt from the nested DTOs.
 */
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Tickets;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Concentrador;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static class TicketProjection
    {
        public static TicketDto ProjectedAsDto(this Ticket ticket, bool projetarLancamentos = false)
        {
            // A null ticket becomes a TicketDtoNull instance instead of null, so callers always
            // receive an object.
            if (ticket.IsNull()) return new TicketDtoNull();
            var ticketDto = new TicketDto
            {
                Referencia = ticket.Referencia.ToStringEmptyWhenNull(),
                Descricao = ticket.Descricao.ToStringEmptyWhenNull(),
                DataEmissao = ticket.DataEmissao,
                PeriodoVigenciaInicial = ticket.PeriodoVigenciaInicial,
                PeriodoVigenciaFinal = ticket.PeriodoVigenciaFinal,
                Valor = ticket.Valor,
                Situacao = ticket.Situacao.ProjectedAsDto(),
                Historicos = ticket.Historicos.ProjectedAsCollectionDto(),
                TextoQrCode = ticket.TextoQrCode.ToStringEmptyWhenNull(),
                IsVigente = ticket.IsVigente,
                Valido = ticket.Valido,
                Tipo = ticket.Tipo,
                ReferenciaAmbienteProducao = ticket.ReferenciaAmbienteProducao.ToStringEmptyWhenNull(),
                DescricaoAmbienteProducao = ticket.DescricaoAmbienteProducao.ToStringEmptyWhenNull(),
                OrigemReferencia = ticket.OrigemReferencia.ToStringEmptyWhenNull()
            };

            // Detalhe, the quantities, the limit and the entries are TicketManual members, so they
            // are set only inside this callback; when it does not run they keep the TicketDto
            // defaults.
            ticket.ToDo<TicketManual>(x =>
            {
                ticketDto.Detalhe = x.Detalhe.ProjectedAsDto();
                ticketDto.QuantidadeEmissao = x.QuantidadeEmissao;
                ticketDto.QuantidadeUso = x.QuantidadeUso;
                ticketDto.LimiteUtilizacao = x.LimiteUtilizacao;
                // Entries are projected only when the caller asks for them. The flag defaults to
                // false, and the Ticket collection projection never passes it, so Lancamentos
                // stays unset there.
                if (projetarLancamentos)
                    ticketDto.Lancamentos = x.Lancamentos.ProjectedAsCollectionDto();
            });

            // The shared entity fields are added by EntityProjection after the ticket-specific
            // ones, and the result is cast back to TicketDto.
            return (TicketDto)EntityProjection.ProjectedAsDto(ticketDto, ticket);
        }

        #region Historicos

        public static IEnumerable<HistoricoTicketDto> ProjectedAsCollectionDto(this IEnumerable<HistoricoTicket> historicos)
        {
            var historicosList = historicos.ToListEmptyWhenNull();
            // A non-empty list is projected through a deferred Select, so the items are converted
            // again each time the result is enumerated. An empty input returns an empty
            // List<HistoricoTicketDtoNull>, which covariance lets stand as
            // IEnumerable<HistoricoTicketDto>.
            return historicosList.Any() ? historicosList.Select(ProjectedAsDto) : new List<HistoricoTicketDtoNull>();
        }

        public static HistoricoTicketDto ProjectedAsDto(this HistoricoTicket historico)
        {
            if (historico.IsNull()) return new HistoricoTicketDtoNull();
            return new HistoricoTicketDto
            {
                SituacaoTicket = historico.SituacaoTicket.ProjectedAsDto(),
                NomeUsuario = historico.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                DataHora = historico.DataHora,
                Observacao = historico.Observacao.ToStringEmptyWhenNull()
            };
        }

        #endregion

        #region Lancamentos

        public static IEnumerable<LancamentoTicketDto> ProjectedAsCollectionDto(this IEnumerable<LancamentoTicket> lancamentos)
        {
            var lancamentosList = lancamentos.ToListEmptyWhenNull();
            // Uses the same pattern as the history collection: a deferred projection, or an empty
            // List<LancamentoTicketDtoNull> when there is nothing to convert.
            return lancamentosList.Any() ? lancamentosList.Select(ProjectedAsDto) : new List<LancamentoTicketDtoNull>();
        }

        public static LancamentoTicketDto ProjectedAsDto(this LancamentoTicket lancamento)
        {
            if (lancamento.IsNull()) return new LancamentoTicketDtoNull();
            return new LancamentoTicketDto
            {
                SituacaoLancamentoTicket = lancamento.SituacaoLancamentoTicket.ProjectedAsDto(),
                NomeUsuario = lancamento.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                DataHora = lancamento.DataHora,
                Observacao = lancamento.Observacao.ToStringEmptyWhenNull(),
                ReferenciaTicketGerado = lancamento.ReferenciaTicketGerado.ToStringEmptyWhenNull()
            };
        }

        #endregion

        #region TicketLoja

        public static IEnumerable<TicketDto> ProjectedAsCollectionDto(this IEnumerable<Ticket> transacoes)
        {
            var transacoesList = transacoes.ToListEmptyWhenNull();
            // Each ticket is projected with projetarLancamentos left false, so tickets in a
            // collection never carry their entries.
            return transacoesList.Any() ? transacoesList.Select(x => x.ProjectedAsDto()) : new List<TicketDtoNull>();
        }

        /// <summary>
        /// There is no null check here, so detalhe.Condicao throws a NullReferenceException when
        /// detalhe is null.
        /// </summary>
        public static DetalheTicketDto ProjectedAsDto(this Detalhe detalhe)
        {
            return new DetalheTicketDto
            {
                Condicao = detalhe.Condicao.ProjectedAsDto(),
                Desconto = detalhe.Desconto,
                PromocaoReferencia = detalhe.PromocaoReferencia.ToStringEmptyWhenNull()
            };
        }

        public static CondicaoTicketDto ProjectedAsDto(this Condicao condicao)
        {
            return new CondicaoTicketDto
            {
                Itens = condicao.Itens.ProjectedAsCollectionDto()
            };
        }

        public static IEnumerable<ItemTicketDto> ProjectedAsCollectionDto(this IEnumerable<Item> itens)
        {
            // Item and product collections have no null-object fallback; an empty input simply
            // produces an empty sequence.
            return itens.ToListEmptyWhenNull().Select(ProjectedAsDto);
        }

        public static ItemTicketDto ProjectedAsDto(this Item item)
        {
            return new ItemTicketDto
            {
                Produtos = item.Produtos.ProjectedAsCollectionDto()
            };
        }

        public static IEnumerable<ProdutoTicketDto> ProjectedAsCollectionDto(this IEnumerable<Produto> produtos)
        {
            return produtos.ToListEmptyWhenNull().Select(ProjectedAsDto);
        }

        public static ProdutoTicketDto ProjectedAsDto(this Produto produto)
        {
            return new ProdutoTicketDto
            {
                CodigoBarras = produto.CodigoBarras.ToStringEmptyWhenNull(),
                Descricao = produto.Descricao.ToStringEmptyWhenNull(),
                ProdutoServicoEmpresaReferencia = produto.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenDefault()
            };
        }

        #endregion

        #region Morfar

        public static Ticket Morfar(this TicketDto ticketDto, string nomeUsuario)
        {
            // A TicketDtoNull maps back to a null Ticket. The user name comes from the caller, not
            // from the DTO. Detalhe.Morfar is called for every ticket, and it reads
            // detalheDto.Condicao without a null check, so Detalhe must be non-null.
            return ticketDto.Is<TicketDtoNull>() 
                ? null 
                : FluentFactory<TicketFactory>.Init()
                        .SetarReferencia(ticketDto.Referencia)
                        .SetarDescricao(ticketDto.Descricao)
                        .SetarDataEmissao(ticketDto.DataEmissao)
                        .SetarPeriodoVigenciaInicial(ticketDto.PeriodoVigenciaInicial)
                        .SetarPeriodoVigenciaFinal(ticketDto.PeriodoVigenciaFinal)
                        .SetarValor(ticketDto.Valor)
                        .SetarNomeUsuario(nomeUsuario)
                        .SetarTipo(ticketDto.Tipo)
                        .SetarDetalhe(ticketDto.Detalhe.Morfar())
                        .SetarLimiteUtilizacao(ticketDto.LimiteUtilizacao)
                        .SetarReferenciaAmbienteProducao(ticketDto.ReferenciaAmbienteProducao)
                        .SetarDescricaoAmbienteProducao(ticketDto.DescricaoAmbienteProducao)
                        .SetarOrigemReferencia(ticketDto.OrigemReferencia)
                        .SetarAtivo(ticketDto.Ativo)
                        .SetarVersao(ticketDto.Versao)
                        .SetarId(ticketDto.Id)
                        .Criar();
        }

        public static Detalhe Morfar(this DetalheTicketDto detalheDto)
        {
            // The tree is built from the inside out: each item DTO becomes an Item holding its
            // rebuilt Produtos, and the items are attached to the Condicao. A null Condicao, Itens
            // or Produtos passes null into ComItens or ComProdutos instead of throwing.
            var detalhe = Detalhe.Criar();
            var condicao = Condicao.Criar();
            return detalhe.ComCondicao(condicao.ComItens(detalheDto.Condicao?.Itens?.Select(x =>
                Item.Criar().ComProdutos(x.Produtos?.Select(y =>
                    Produto.Criar().ComCodigoBarras(y.CodigoBarras)
                        .ComProdutoServicoEmpresaReferencia(y.ProdutoServicoEmpresaReferencia.TryParseReferencia())
                        .ComDescricao(y.Descricao))))))
                          .ComDesconto(detalheDto.Desconto)
                          .ComPromocaoReferencia(detalheDto.PromocaoReferencia);
        }

        #endregion
    }
}
