/*
 * Maps delivery-control situations between the SituacaoControleEntrega model and its DTO, either
 * one at a time or as a sequence.
 */
namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.ControlesEntrega
{
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.SituacoesControleEntrega;

    using System.Linq;
    using System.Collections.Generic;

    public static class SituacaoControleEntregaProjection
    {
        public static SituacaoControleEntrega Morfar(this SituacaoControleEntregaDto situacao)
        {
            // Morfar reads only Codigo and has the factory rebuild the situation from that code.
            // Descricao, Cor and the other DTO fields therefore have no effect on the result.
            return FluentFactory<SituacaoControleEntregaFactory>.Init().Criar(situacao.Codigo);
        }

        public static SituacaoControleEntregaDto ProjectedAsDto(this SituacaoControleEntrega situacao)
        {
            // Every text field goes through ToStringEmptyWhenNull, while Codigo is copied as it
            // is.
            return new SituacaoControleEntregaDto()
            {
                Descricao = situacao.Descricao.ToStringEmptyWhenNull(),
                Codigo = situacao.Codigo,
                Cor = situacao.Cor.ToStringEmptyWhenNull(),
                DescricaoComando = situacao.DescricaoComando.ToStringEmptyWhenNull(),
                Observacao = situacao.Observacao.ToStringEmptyWhenNull()
            };
        }

        public static IEnumerable<SituacaoControleEntregaDto> ProjectedAsCollection(this IEnumerable<SituacaoControleEntrega> situacoes)
        {
            var enumerableSituacoes = situacoes.ToListEmptyWhenNull();
            // An empty list returns Enumerable.Empty at once. Otherwise ProjectedAsDto runs lazily
            // for each element as the caller enumerates the result.
            if (!enumerableSituacoes.Any())
                return Enumerable.Empty<SituacaoControleEntregaDto>();

            return enumerableSituacoes.Select(ProjectedAsDto);
        }
    }
}
