/*
 * Maps movement history entries between the Historico entity and HistoricoDto. Reading builds one
 * flat DTO whose optional fields come from the HistoricoCancelado or HistoricoContingencia subtype
 * when the entry is one, with neutral defaults otherwise. Writing goes through HistoricoFactory
 * and takes the user name as a separate argument instead of from the DTO.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static class HistoricoProjection
    {
        /// <summary>
        /// The DTO's own NomeUsuario is ignored and the caller's nomeUsuario is stored instead.
        /// Only the situation's Codigo reaches the factory. ProtocoloAutorizacao and
        /// DataHoraRegistroEvento feed the protocol number and the authorization date.
        /// </summary>
        public static Historico Morfar(this HistoricoDto historicoDto, string nomeUsuario)
        {
            if (!historicoDto.Is<HistoricoDtoNull>())
            {
                return FluentFactory<HistoricoFactory>.Init()
                .SetarNomeUsuario(nomeUsuario)
                .SetarObservacao(historicoDto.Observacao)
                .SetarSituacaoMovimentacao(historicoDto.SituacaoMovimentacao.Codigo)
                .SetarChaveAcessoCorreta(historicoDto.ChaveAcessoCorreta)
                .SetarNumeroProtoloco(historicoDto.ProtocoloAutorizacao)
                .SetarDataAutorizacao(historicoDto.DataHoraRegistroEvento)
                .SetarOffline(historicoDto.Offline)
                .Criar();
            }

            return null;
        }

        public static IEnumerable<HistoricoDto> ProjectAsCollectionDto(this IEnumerable<Historico> historicos)
        {
            var historicoColletion = historicos.ToListEmptyWhenNull();
            if (historicoColletion.Any())
            {
                // Projected lazily, one entry at a time as the caller enumerates.
                return historicoColletion.Select(ProjectedAsDto);
            }

            // An empty list typed as the DTO sequence; its HistoricoDtoNull element type adds no
            // items.
            IEnumerable<HistoricoDto> emptyCollection = new List<HistoricoDtoNull>();
            return emptyCollection;
        }

        public static HistoricoDto ProjectedAsDto(this Historico historico)
        {
            if (!historico.IsNull())
            {
                return new HistoricoDto
                {
                    DataHora = historico.DataHora,
                    Observacao = historico.Observacao.ToStringEmptyWhenNull(),
                    SituacaoMovimentacao = historico.SituacaoMovimentacao.ProjectedAsDto(),
                    NomeUsuario = historico.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                    ChaveAcessoCorreta = historico.ChaveAcessoCorreta.ToStringOrEmpty(),
                    ProtocoloAutorizacao = historico.To<HistoricoCancelado>()?.NumeroProtocolo ?? string.Empty,
                    DataHoraRegistroEvento = historico.To<HistoricoCancelado>()?.DataAutorizacao ?? historico.DataHora,
                    Offline = historico.To<HistoricoContingencia>()?.Offline ?? false,
                };
            }

            return new HistoricoDtoNull();
        }
    }
}
