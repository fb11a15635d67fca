/*
 * Maps a Folha domain object to FolhaDto and back, handing its Tanques and Bicos collections to
 * their own projection extensions. The single projection returns a blank FolhaDto when given null.
 * The collection projection returns Enumerable.Empty when ToListEmptyWhenNull yields no items, and
 * otherwise projects each item lazily.
 */
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using Folha = MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel.Folha;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection.LivrosMovimentacaoCombustivel
{
    public static class FolhaProjection
    {
        public static FolhaDto ProjectedAsDto(this Folha folha)
        {
            if (folha.IsNull())
            {
                return new FolhaDto();
            }

            // The filled DTO is passed, together with the source folha, to a further
            // ProjectedAsDto extension defined on the DTO. That call's result is cast back to
            // FolhaDto, so its return type must be castable to FolhaDto.
            return (FolhaDto)new FolhaDto
            {
                // Tanques and Bicos each go through the ProjectedAsCollectionDto extension chosen
                // by their own element type, so any ordering or empty handling comes from those
                // methods.
                Tanques = folha.Tanques.ProjectedAsCollectionDto(),
                Bicos = folha.Bicos.ProjectedAsCollectionDto(),
                CombustivelReferencia = folha.CombustivelReferencia.ToStringEmptyWhenDefault(),
                Data = folha.Data,
                DescricaoCombustivel = folha.DescricaoCombustivel.ToStringEmptyWhenNull(),
                EstoqueAbertura = folha.EstoqueAbertura,
                EstoqueEscritural = folha.EstoqueEscritural,
                EstoqueFechamento = folha.EstoqueFechamento,
                Numero = folha.Numero,
                Observacao = folha.Observacao.ToStringEmptyWhenNull(),
                PerdasGanhos = folha.PerdasGanhos,
                ValorAcumuladoSaidaMes = folha.ValorAcumuladoSaidaMes,
                ValorSaida = folha.ValorSaida,
                VolumeDisponivel = folha.VolumeDisponivel,
                VolumeRecebido = folha.VolumeRecebido,
                VolumeSaida = folha.VolumeSaida,
                CapacidadeNominal = folha.CapacidadeNominal,
                Desativada = folha.Desativada,
            }.ProjectedAsDto(folha);
        }

        public static IEnumerable<FolhaDto> ProjectedAsCollectionDto(this IEnumerable<Folha> folhas)
        {
            var folhasWithList = folhas.ToListEmptyWhenNull();

            if (!folhasWithList.Any())
            {
                return Enumerable.Empty<FolhaDto>();
            }

            // Select is deferred, so every folha, with its tanques and bicos, is projected again
            // on each enumeration.
            return folhasWithList.Select(ProjectedAsDto);
        }

        /// <summary>
        /// Builds the Folha from Data, Numero, ValorAcumuladoSaidaMes, Observacao and the morphed
        /// Tanques and Bicos. The stock, volume and value fields of the DTO are not passed in.
        /// </summary>
        public static Folha Morfar(this FolhaDto folhaDto)
        {
            return new Folha(folhaDto.Data, folhaDto.Numero, folhaDto.ValorAcumuladoSaidaMes, folhaDto.Observacao, folhaDto.Tanques.MorfarCollection(), folhaDto.Bicos.MorfarCollection());
        }

    }
}
