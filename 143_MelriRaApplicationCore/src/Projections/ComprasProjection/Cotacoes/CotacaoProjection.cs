/*
 * Converts a purchase quotation and its parts between domain objects and DTOs, in both directions;
 * the parts are proposals, responses, participants, per-item evaluations, history entries and
 * generated purchase orders. ProjectedAsDto turns an entity into a DTO, writing references through
 * ToStringEmptyWhenDefault and text through ToStringEmptyWhenNull. Cotacao.ProjectedAsDto calls
 * the other projections, so one call builds the whole nested tree. Morfar goes the other way: it
 * rebuilds entities through their constructors or the CotacaoFactory builder and parses string ids
 * with CotacaoItensProjection.ObterObjectId. Several derived values appear only on the DTO side
 * and are never passed back, and rebuilding participants needs a token expiry that the Cotacao
 * conversion derives from the response deadline.
 */
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.ComprasProjection.Cotacoes
{
    /// <summary>
    /// Each entity region follows the same pattern: a single-item projection, a collection
    /// projection, and the two matching Morfar overloads that reverse them.
    /// </summary>
    public static class CotacaoProjection
    {
        #region PropostaItem

        public static PropostaItemDto ProjectedAsDto(this PropostaItem proposta)
        {
            // When IsNull holds, an empty PropostaItemDto is returned instead of null, so nested
            // collections and callers get an object. A reference id holding its default value
            // becomes an empty string.
            return HelperObject.IsNull(proposta)
                ? new PropostaItemDto()
                : new PropostaItemDto
                {
                    ItemCotacaoReferencia = proposta.ItemCotacaoReferencia.ToStringEmptyWhenDefault(),
                    Disponivel = proposta.Disponivel,
                    PrecoUnitario = proposta.PrecoUnitario,
                    QuantidadeMinima = proposta.QuantidadeMinima,
                    MultiploVenda = proposta.MultiploVenda,
                    MarcaOfertada = proposta.MarcaOfertada.ToStringEmptyWhenNull(),
                    PrazoEntregaDias = proposta.PrazoEntregaDias,
                    Observacao = proposta.Observacao.ToStringEmptyWhenNull()
                };
        }

        public static IEnumerable<PropostaItemDto> ProjectedAsCollectionDto(this IEnumerable<PropostaItem> propostas)
        {
            // The list from ToListEmptyWhenNull is built once. An empty list returns a new empty
            // list; otherwise each element is projected and the results are copied into a List, so
            // the returned sequence does not stay tied to the source.
            var propostasFiltradas = propostas.ToListEmptyWhenNull();
            if (!propostasFiltradas.Any())
                return new List<PropostaItemDto>();

            return propostasFiltradas.Select(x => x.ProjectedAsDto()).ToList();
        }

        public static PropostaItem Morfar(this PropostaItemDto propostaDto)
        {
            // Unlike the forward projection, a DTO for which IsNull holds maps to null, not to an
            // empty entity.
            if (propostaDto.IsNull())
                return null;

            // The string reference is parsed back with ObterObjectId. The other values go to the
            // constructor by position, so any reordering of its parameters must be mirrored here.
            return new PropostaItem(
                CotacaoItensProjection.ObterObjectId(propostaDto.ItemCotacaoReferencia),
                propostaDto.Disponivel,
                propostaDto.PrecoUnitario,
                propostaDto.QuantidadeMinima,
                propostaDto.MultiploVenda,
                propostaDto.MarcaOfertada,
                propostaDto.PrazoEntregaDias,
                propostaDto.Observacao);
        }

        public static IEnumerable<PropostaItem> Morfar(this IEnumerable<PropostaItemDto> propostasDto)
        {
            var propostasFiltradas = propostasDto.ToListEmptyWhenNull();
            if (!propostasFiltradas.Any())
                return new List<PropostaItem>();

            // Each DTO goes through the single-item Morfar, and nothing filters the results. An
            // element that Morfar maps to null therefore stays in the returned list as a null
            // entry.
            return propostasFiltradas.Select(Morfar).ToList();
        }

        #endregion

        #region RespostaCotacao

        public static RespostaCotacaoDto ProjectedAsDto(this RespostaCotacao resposta)
        {
            // A missing response projects to the RespostaCotacaoDtoNull subtype rather than a
            // plain empty DTO. The reverse Morfar checks for that subtype, so a missing response
            // comes back as null after a round trip.
            return HelperObject.IsNull(resposta)
                ? new RespostaCotacaoDtoNull()
                : new RespostaCotacaoDto
                {
                    Id = resposta.Id.ToStringEmptyWhenDefault(),
                    DataHoraResposta = resposta.DataHoraResposta,
                    PrazoEntregaDias = resposta.PrazoEntregaDias,
                    CondicaoPagamentoDias = resposta.CondicaoPagamentoDias,
                    ValorFrete = resposta.ValorFrete,
                    TipoFrete = resposta.TipoFrete,
                    ValorOutrosCustos = resposta.ValorOutrosCustos,
                    Observacao = resposta.Observacao.ToStringEmptyWhenNull(),
                    Propostas = resposta.Propostas.ProjectedAsCollectionDto()
                };
        }

        public static IEnumerable<RespostaCotacaoDto> ProjectedAsCollectionDto(this IEnumerable<RespostaCotacao> respostas)
        {
            var respostasFiltradas = respostas.ToListEmptyWhenNull();
            if (!respostasFiltradas.Any())
                return new List<RespostaCotacaoDto>();

            return respostasFiltradas.Select(x => x.ProjectedAsDto()).ToList();
        }

        public static RespostaCotacao Morfar(this RespostaCotacaoDto respostaDto)
        {
            // Both a DTO for which IsNull holds and the sentinel subtype produced by
            // ProjectedAsDto yield null.
            if (respostaDto.IsNull() || respostaDto is RespostaCotacaoDtoNull)
                return null;

            // The nested proposals are converted first through the collection Morfar. The response
            // id is parsed back and passed as the last constructor argument, after all the
            // business values.
            return new RespostaCotacao(
                respostaDto.DataHoraResposta,
                respostaDto.Propostas.Morfar(),
                respostaDto.PrazoEntregaDias,
                respostaDto.CondicaoPagamentoDias,
                respostaDto.ValorFrete,
                respostaDto.TipoFrete,
                respostaDto.ValorOutrosCustos,
                respostaDto.Observacao,
                CotacaoItensProjection.ObterObjectId(respostaDto.Id));
        }

        public static IEnumerable<RespostaCotacao> Morfar(this IEnumerable<RespostaCotacaoDto> respostasDto)
        {
            var respostasFiltradas = respostasDto.ToListEmptyWhenNull();
            if (!respostasFiltradas.Any())
                return new List<RespostaCotacao>();

            // As with proposals, each element goes through the single-item Morfar, so a sentinel
            // or null element becomes a null entry in the list.
            return respostasFiltradas.Select(Morfar).ToList();
        }

        #endregion

        #region ParticipanteCotacao

        public static ParticipanteCotacaoDto ProjectedAsDto(this ParticipanteCotacao participante)
        {
            // Supplier and access token are projected by their own ProjectedAsDto overloads, and
            // DescricaoSituacao is the text RetornarDescricao gives for Situacao. RespostaCorrente
            // goes through the response projection, so a missing current response appears as
            // RespostaCotacaoDtoNull.
            return HelperObject.IsNull(participante)
                ? new ParticipanteCotacaoDto()
                : new ParticipanteCotacaoDto
                {
                    Id = participante.Id.ToStringEmptyWhenDefault(),
                    Fornecedor = participante.Fornecedor.ProjectedAsDto(),
                    TokenAcesso = participante.TokenAcesso.ProjectedAsDto(),
                    Situacao = participante.Situacao,
                    DescricaoSituacao = participante.Situacao.RetornarDescricao(),
                    DataHoraEnvio = participante.DataHoraEnvio,
                    DataHoraResposta = participante.DataHoraResposta,
                    Respondeu = participante.Respondeu,
                    QuantidadeRespostasSubstituidas = participante.QuantidadeRespostasSubstituidas,
                    Respostas = participante.Respostas.ProjectedAsCollectionDto(),
                    RespostaCorrente = participante.RespostaCorrente.ProjectedAsDto()
                };
        }

        public static IEnumerable<ParticipanteCotacaoDto> ProjectedAsCollectionDto(this IEnumerable<ParticipanteCotacao> participantes)
        {
            var participantesFiltrados = participantes.ToListEmptyWhenNull();
            if (!participantesFiltrados.Any())
                return new List<ParticipanteCotacaoDto>();

            return participantesFiltrados.Select(x => x.ProjectedAsDto()).ToList();
        }

        /// <summary>
        /// The expiry date is used only when the DTO's token converts to null.
        /// </summary>
        public static ParticipanteCotacao Morfar(this ParticipanteCotacaoDto participanteDto, DateTime dataExpiracaoToken)
        {
            if (participanteDto.IsNull())
                return null;

            // If the DTO's token converts to null, a new token is generated with the supplied
            // expiry, so every rebuilt participant holds a token. A token that converts keeps its
            // own values.
            var token = CotacaoItensProjection.Morfar(participanteDto.TokenAcesso) ??
                TokenAcessoCotacao.Gerar(dataExpiracaoToken);

            // DataHoraResposta, Respondeu, QuantidadeRespostasSubstituidas and RespostaCorrente
            // from the DTO are not passed to the constructor; only the Respostas list is converted
            // back.
            return new ParticipanteCotacao(
                CotacaoItensProjection.Morfar(participanteDto.Fornecedor),
                token,
                participanteDto.Situacao,
                participanteDto.DataHoraEnvio,
                participanteDto.Respostas.Morfar(),
                CotacaoItensProjection.ObterObjectId(participanteDto.Id));
        }

        public static IEnumerable<ParticipanteCotacao> Morfar(this IEnumerable<ParticipanteCotacaoDto> participantesDto, DateTime dataExpiracaoToken)
        {
            var participantesFiltrados = participantesDto.ToListEmptyWhenNull();
            if (!participantesFiltrados.Any())
                return new List<ParticipanteCotacao>();

            // The same expiry date is passed to every participant in the list, so all generated
            // tokens share it.
            return participantesFiltrados.Select(x => x.Morfar(dataExpiracaoToken)).ToList();
        }

        #endregion

        #region ApuracaoItem

        public static ApuracaoItemDto ProjectedAsDto(this ApuracaoItem apuracao)
        {
            // Both the item reference and the winning participant reference become empty strings
            // when they hold their default value. PossuiVencedor is copied out here but is not an
            // input to the reverse Morfar.
            return HelperObject.IsNull(apuracao)
                ? new ApuracaoItemDto()
                : new ApuracaoItemDto
                {
                    ItemCotacaoReferencia = apuracao.ItemCotacaoReferencia.ToStringEmptyWhenDefault(),
                    ParticipanteVencedorReferencia = apuracao.ParticipanteVencedorReferencia.ToStringEmptyWhenDefault(),
                    CustoComparavel = apuracao.CustoComparavel,
                    PrecoUnitario = apuracao.PrecoUnitario,
                    DecisaoManual = apuracao.DecisaoManual,
                    JustificativaDecisao = apuracao.JustificativaDecisao.ToStringEmptyWhenNull(),
                    MotivoEscolha = apuracao.MotivoEscolha.ToStringEmptyWhenNull(),
                    PossuiVencedor = apuracao.PossuiVencedor,
                    Parcelas = CotacaoItensProjection.ProjectedAsCollectionDto(apuracao.Parcelas)
                };
        }

        public static IEnumerable<ApuracaoItemDto> ProjectedAsCollectionDto(this IEnumerable<ApuracaoItem> apuracoes)
        {
            var apuracoesFiltradas = apuracoes.ToListEmptyWhenNull();
            if (!apuracoesFiltradas.Any())
                return new List<ApuracaoItemDto>();

            return apuracoesFiltradas.Select(x => x.ProjectedAsDto()).ToList();
        }

        public static ApuracaoItem Morfar(this ApuracaoItemDto apuracaoDto)
        {
            if (apuracaoDto.IsNull())
                return null;

            // The constructor order differs from the DTO layout: the installments converted by
            // CotacaoItensProjection.Morfar come before DecisaoManual, JustificativaDecisao and
            // MotivoEscolha.
            return new ApuracaoItem(
                CotacaoItensProjection.ObterObjectId(apuracaoDto.ItemCotacaoReferencia),
                CotacaoItensProjection.ObterObjectId(apuracaoDto.ParticipanteVencedorReferencia),
                apuracaoDto.CustoComparavel,
                apuracaoDto.PrecoUnitario,
                CotacaoItensProjection.Morfar(apuracaoDto.Parcelas),
                apuracaoDto.DecisaoManual,
                apuracaoDto.JustificativaDecisao,
                apuracaoDto.MotivoEscolha);
        }

        public static IEnumerable<ApuracaoItem> Morfar(this IEnumerable<ApuracaoItemDto> apuracoesDto)
        {
            var apuracoesFiltradas = apuracoesDto.ToListEmptyWhenNull();
            if (!apuracoesFiltradas.Any())
                return new List<ApuracaoItem>();

            return apuracoesFiltradas.Select(Morfar).ToList();
        }

        #endregion

        #region HistoricoCotacao

        public static HistoricoCotacaoDto ProjectedAsDto(this HistoricoCotacao historico)
        {
            // Situacao is projected through CotacaoItensProjection; DataHora is copied unchanged.
            return HelperObject.IsNull(historico)
                ? new HistoricoCotacaoDto()
                : new HistoricoCotacaoDto
                {
                    Situacao = CotacaoItensProjection.ProjectedAsDto(historico.Situacao),
                    NomeUsuario = historico.NomeUsuario.ToStringEmptyWhenNull(),
                    Observacao = historico.Observacao.ToStringEmptyWhenNull(),
                    DataHora = historico.DataHora
                };
        }

        public static IEnumerable<HistoricoCotacaoDto> ProjectedAsCollectionDto(this IEnumerable<HistoricoCotacao> historicos)
        {
            var historicosFiltrados = historicos.ToListEmptyWhenNull();
            if (!historicosFiltrados.Any())
                return new List<HistoricoCotacaoDto>();

            return historicosFiltrados.Select(x => x.ProjectedAsDto()).ToList();
        }

        public static HistoricoCotacao Morfar(this HistoricoCotacaoDto historicoDto)
        {
            if (historicoDto.IsNull())
                return null;

            // The situation DTO is converted back first. User name and observation are passed as
            // they are, without the empty-string normalization used in the forward direction.
            return new HistoricoCotacao(
                CotacaoItensProjection.Morfar(historicoDto.Situacao),
                historicoDto.NomeUsuario,
                historicoDto.Observacao,
                historicoDto.DataHora);
        }

        public static IEnumerable<HistoricoCotacao> Morfar(this IEnumerable<HistoricoCotacaoDto> historicosDto)
        {
            var historicosFiltrados = historicosDto.ToListEmptyWhenNull();
            if (!historicosFiltrados.Any())
                return new List<HistoricoCotacao>();

            return historicosFiltrados.Select(Morfar).ToList();
        }

        #endregion

        #region PedidoCompraGerado

        public static PedidoCompraGeradoDto ProjectedAsDto(this PedidoCompraGerado pedido)
        {
            // Both references become empty strings when they hold their default value; Numero is
            // copied unchanged.
            return HelperObject.IsNull(pedido)
                ? new PedidoCompraGeradoDto()
                : new PedidoCompraGeradoDto
                {
                    ParticipanteReferencia = pedido.ParticipanteReferencia.ToStringEmptyWhenDefault(),
                    MovimentacaoReferencia = pedido.MovimentacaoReferencia.ToStringEmptyWhenDefault(),
                    Numero = pedido.Numero,
                    NomeFornecedor = pedido.NomeFornecedor.ToStringEmptyWhenNull()
                };
        }

        public static IEnumerable<PedidoCompraGeradoDto> ProjectedAsCollectionDto(this IEnumerable<PedidoCompraGerado> pedidos)
        {
            var pedidosFiltrados = pedidos.ToListEmptyWhenNull();
            if (!pedidosFiltrados.Any())
                return new List<PedidoCompraGeradoDto>();

            return pedidosFiltrados.Select(x => x.ProjectedAsDto()).ToList();
        }

        public static PedidoCompraGerado Morfar(this PedidoCompraGeradoDto pedidoDto)
        {
            if (pedidoDto.IsNull())
                return null;

            // Each string reference is parsed back with ObterObjectId, participant first and then
            // movement, in the constructor's order.
            return new PedidoCompraGerado(
                CotacaoItensProjection.ObterObjectId(pedidoDto.ParticipanteReferencia),
                CotacaoItensProjection.ObterObjectId(pedidoDto.MovimentacaoReferencia),
                pedidoDto.Numero,
                pedidoDto.NomeFornecedor);
        }

        public static IEnumerable<PedidoCompraGerado> Morfar(this IEnumerable<PedidoCompraGeradoDto> pedidosDto)
        {
            var pedidosFiltrados = pedidosDto.ToListEmptyWhenNull();
            if (!pedidosFiltrados.Any())
                return new List<PedidoCompraGerado>();

            return pedidosFiltrados.Select(Morfar).ToList();
        }

        #endregion

        #region Cotacao

        public static CotacaoDto ProjectedAsDto(this Cotacao cotacao)
        {
            // The filled DTO and the entity are both passed to EntityProjection.ProjectedAsDto,
            // and its result is cast back to CotacaoDto. Id and Versao, which Morfar reads later,
            // are not set in this initializer. A missing quotation projects to the CotacaoDtoNull
            // subtype.
            return !HelperObject.IsNull(cotacao)
                ? (CotacaoDto)EntityProjection.ProjectedAsDto(new CotacaoDto
                {
                    Numero = cotacao.Numero,
                    Descricao = cotacao.Descricao.ToStringEmptyWhenNull(),
                    DataHoraEmissao = cotacao.DataHoraEmissao,
                    DataLimiteResposta = cotacao.DataLimiteResposta,
                    EmpresaReferencia = cotacao.EmpresaReferencia.ToStringEmptyWhenDefault(),
                    CpfCnpjEmitente = cotacao.CpfCnpjEmitente.ToStringEmptyWhenNull(),
                    NomeUsuario = cotacao.NomeUsuario.ToStringEmptyWhenNull(),
                    Observacao = cotacao.Observacao.ToStringEmptyWhenNull(),
                    Situacao = CotacaoItensProjection.ProjectedAsDto(cotacao.Situacao),
                    OpcoesSituacao = CotacaoItensProjection.ProjectedAsCollectionDto(cotacao.SituacoesDisponiveis),
                    Itens = CotacaoItensProjection.ProjectedAsCollectionDto(cotacao.Itens),
                    Participantes = cotacao.Participantes.ProjectedAsCollectionDto(),
                    Apuracoes = cotacao.Apuracoes.ProjectedAsCollectionDto(),
                    Historicos = cotacao.Historicos.ProjectedAsCollectionDto(),
                    PedidosCompraGerados = cotacao.PedidosCompraGerados.ProjectedAsCollectionDto(),
                    PossuiItemLivre = cotacao.PossuiItemLivre,
                    RecebeProposta = cotacao.RecebeProposta,
                    EmAndamento = cotacao.EmAndamento,
                    Concluida = cotacao.Concluida,
                    PrazoEncerrado = cotacao.PrazoEncerrado,
                    QuantidadeRespondidos = cotacao.QuantidadeRespondidos
                }, cotacao)
                : new CotacaoDtoNull();
        }

        public static IEnumerable<CotacaoDto> ProjectedAsCollectionDto(this IEnumerable<Cotacao> cotacoes)
        {
            var cotacoesFiltradas = cotacoes.ToListEmptyWhenNull();
            if (!cotacoesFiltradas.Any())
                return new List<CotacaoDto>();

            return cotacoesFiltradas.Select(x => x.ProjectedAsDto()).ToList();
        }

        /// <summary>
        /// Chooses the expiry for tokens generated while participants are rebuilt. An unset
        /// deadline equal to default(DateTime) gives DateTime.MaxValue; any other deadline is
        /// returned unchanged, so generated tokens expire at the response deadline when one exists.
        /// </summary>
        private static DateTime ObterDataExpiracaoToken(DateTime dataLimiteResposta)
        {
            return dataLimiteResposta != default(DateTime)
                ? dataLimiteResposta
                : DateTime.MaxValue;
        }

        /// <summary>
        /// nomeUsuario comes from the caller and replaces the NomeUsuario carried in the DTO. Only
        /// the CotacaoDtoNull subtype returns null here.
        /// </summary>
        public static Cotacao Morfar(this CotacaoDto cotacaoDto, string nomeUsuario)
        {
            if (HelperObject.Is<CotacaoDtoNull>(cotacaoDto))
                return null;

            // The builder receives stored fields only. Computed values such as RecebeProposta,
            // EmAndamento, Concluida, PrazoEncerrado, QuantidadeRespondidos, PossuiItemLivre and
            // the OpcoesSituacao list are not passed back. Participants are rebuilt with the
            // expiry from ObterDataExpiracaoToken, and Criar is called last, after every setter.
            return FluentFactory<CotacaoFactory>
                .Init()
                .SetarNumero(cotacaoDto.Numero)
                .SetarDescricao(cotacaoDto.Descricao)
                .SetarDataHoraEmissao(cotacaoDto.DataHoraEmissao)
                .SetarDataLimiteResposta(cotacaoDto.DataLimiteResposta)
                .SetarEmpresaReferencia(CotacaoItensProjection.ObterObjectId(cotacaoDto.EmpresaReferencia))
                .SetarCpfCnpjEmitente(cotacaoDto.CpfCnpjEmitente)
                .SetarNomeUsuario(nomeUsuario)
                .SetarObservacao(cotacaoDto.Observacao)
                .SetarSituacao(CotacaoItensProjection.Morfar(cotacaoDto.Situacao))
                .SetarItens(CotacaoItensProjection.Morfar(cotacaoDto.Itens))
                .SetarParticipantes(cotacaoDto.Participantes.Morfar(ObterDataExpiracaoToken(cotacaoDto.DataLimiteResposta)))
                .SetarApuracoes(cotacaoDto.Apuracoes.Morfar())
                .SetarHistoricos(cotacaoDto.Historicos.Morfar())
                .SetarPedidosCompraGerados(cotacaoDto.PedidosCompraGerados.Morfar())
                .SetarId(cotacaoDto.Id)
                .SetarVersao(cotacaoDto.Versao)
                .Criar();
        }

        #endregion
    }
}
