/*
 * Converts fuel-nozzle records between the BicoLmc domain type and BicoLmcDto, both one at a time
 * and as collections. Each collection method first runs its input through ToListEmptyWhenNull and
 * returns Enumerable.Empty when there are no items. Otherwise it maps each item through the
 * single-item method, and the DTO direction also sorts by Numero.
 */
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection.LivrosMovimentacaoCombustivel
{
    public static class BicoLcmProjection
    {
        /// <summary>
        /// Copies each value across one to one, except BicoReferencia, which is turned into a
        /// string with ToStringEmptyWhenDefault.
        /// </summary>
        public static BicoLmcDto ProjectedAsDto(this BicoLmc bico)
        {
            return new BicoLmcDto
            {
                Numero = bico.Numero,
                VolumeVendido = bico.VolumeVendido,
                BicoReferencia = bico.BicoReferencia.ToStringEmptyWhenDefault(),
                PrecoUnitario = bico.PrecoUnitario,
                NumeroTanque = bico.NumeroTanque,
                VolumeAfericoes = bico.VolumeAfericoes,
                EncerranteInicial = bico.EncerranteInicial,
                EncerranteFinal = bico.EncerranteFinal,
                ValorVolumeVendas = bico.ValorVolumeVendas
            };
        }

        public static IEnumerable<BicoLmcDto> ProjectedAsCollectionDto(this IEnumerable<BicoLmc> bicos)
        {
            // OrderBy and Select are deferred, so sorting and mapping run again on every
            // enumeration of the result. OrderBy keeps input order for bicos with equal Numero.
            var bicosOrdernadosPorNumero = bicos.ToListEmptyWhenNull().OrderBy(a => a.Numero);

            if (!bicosOrdernadosPorNumero.Any())
            {
                return Enumerable.Empty<BicoLmcDto>();
            }

            return bicosOrdernadosPorNumero.Select(ProjectedAsDto);
        }

        /// <summary>
        /// Only the reference, the two encerrantes and the two volumes reach the constructor.
        /// Numero, PrecoUnitario, NumeroTanque and ValorVolumeVendas in the DTO are not carried
        /// over.
        /// </summary>
        public static BicoLmc Morfar(this BicoLmcDto bicoDto)
        {
            return new BicoLmc(bicoDto.BicoReferencia, bicoDto.EncerranteInicial, bicoDto.EncerranteFinal, bicoDto.VolumeVendido,
                                bicoDto.VolumeAfericoes);
        }

        public static IEnumerable<BicoLmc> MorfarCollection(this IEnumerable<BicoLmcDto> bicosDto)
        {
            var itensBicosDto = bicosDto.ToListEmptyWhenNull();

            if (!itensBicosDto.Any())
            {
                return Enumerable.Empty<BicoLmc>();
            }

            return itensBicosDto.Select(Morfar);
        }

    }
}
