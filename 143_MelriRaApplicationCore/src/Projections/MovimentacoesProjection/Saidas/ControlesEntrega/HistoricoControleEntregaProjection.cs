/*
 * Converts delivery-control history entries between HistoricoControleEntrega and
 * ControleEntregaHistoricoDto. The outward direction normalises the user name and replaces null
 * text with empty text. The inward direction takes the user name from the caller and rebuilds the
 * status through SituacaoControleEntregaFactory using the DTO's status code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.ControlesEntrega;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.ControlesEntrega
{
    public static class HistoricoControleEntregaProjection
    {
        public static ControleEntregaHistoricoDto ProjectedAsDto(this HistoricoControleEntrega historico)
        {
            return historico.IsNull()
                ? new ControleEntregaHistoricoDtoNull()
                : new ControleEntregaHistoricoDto()
                {
                    Situacao = historico.Situacao.ProjectedAsDto(),
                    Data = historico.Data,
                    NomeUsuario =
                        historico.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ??
                        string.Empty,
                    Observacao = historico.Observacao.ToStringEmptyWhenNull()
                };
        }

        public static IEnumerable<ControleEntregaHistoricoDto> ProjectedAsCollectionDto(
            this IEnumerable<HistoricoControleEntrega> historicos)
        {
            var historicosCollection = historicos.ToListEmptyWhenNull();

            return !historicosCollection.Any()
                ? Enumerable.Empty<ControleEntregaHistoricoDto>()
                : historicosCollection.Select(ProjectedAsDto);
        }

        /// <summary>
        /// historico.NomeUsuario is ignored, and the nomeUsuario argument is stored instead.
        /// historico.Situacao must be non-null, because its Codigo is read to create the status.
        /// </summary>
        public static HistoricoControleEntrega Morfar(this ControleEntregaHistoricoDto historico, string nomeUsuario)
        {
            return historico.IsNull()
                ? null
                : FluentFactory<HistoricoControleEntregaBuilder>.Init()
                    .SetarData(historico.Data)
                    .SetarNomeUsuario(nomeUsuario)
                    .SetarObservacao(historico.Observacao)
                    .SetarSituacao(FluentFactory<SituacaoControleEntregaFactory>.Init()
                        .Criar(historico.Situacao.Codigo))
                    .Criar();
        }
    }
}
