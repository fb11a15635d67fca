/*
 * Converts Veiculo entities to VeiculoDto and to the slimmer PessoaVeiculoMobileDto, and rebuilds
 * them from VeiculoDto through VeiculoFactory. Each direction has a single-item and a collection
 * variant. Nested Uf values go through their own projection. Null handling follows a null-object
 * pattern: a null Veiculo projects to a VeiculoDtoNull or a PessoaVeiculoMobileDtoNull, and a
 * VeiculoDtoNull maps back to null. String fields are normalised in opposite directions on the two
 * trips, so a null string is still null after a full round trip.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class VeiculoProjection
    {
        public static VeiculoDto ProjectedAsDto(this Veiculo veiculo)
        {
            if (HelperObject.IsNull(veiculo))
                return new VeiculoDtoNull();

            var veiculoDto = new VeiculoDto
            {
                Placa = veiculo.Placa.ToStringEmptyWhenNull(),
                Antt = veiculo.Antt.ToStringEmptyWhenNull(),
                Uf = veiculo.Uf.ProjectedAsDto(),
                Tara = veiculo.Tara,
                CapacidadeKg = veiculo.CapacidadeKg,
                Renavam = veiculo.Renavam.ToStringEmptyWhenNull(),
                CapacidadeM3 = veiculo.CapacidadeM3,
                TipoCarroceria = veiculo.TipoCarroceria,
                TipoRodado = veiculo.TipoRodado,
                ClassificacaoVeiculo = veiculo.ClassificacaoVeiculo,
                NumeroRegistroEstadual = veiculo.NumeroRegistroEstadual.ToStringEmptyWhenNull(),
                TermoAutorizacaoFretamento = veiculo.TermoAutorizacaoFretamento.ToStringEmptyWhenNull()
            };

            return veiculoDto;
        }

        public static IEnumerable<VeiculoDto> ProjectedAsCollectionDto(this IEnumerable<Veiculo> veiculos)
        {
            var veiculosList = veiculos.ToListEmptyWhenNull();

            if (veiculosList.Any())
            {
                // The eager ToList builds the returned collection once, here, rather than on each
                // enumeration.
                var veiculosDto = veiculosList.Select(ProjectedAsDto).ToList();
                return veiculosDto;
            }

            return Enumerable.Empty<VeiculoDto>();
        }

        public static Veiculo Morfar(this VeiculoDto veiculoDto)
        {
            if (HelperObject.Is<VeiculoDtoNull>(veiculoDto))
                return null;
            
            var veiculo = FluentFactory<VeiculoFactory>.Init()
                .SetarPlaca(veiculoDto.Placa.IsEmptyUseNull())
                .SetarAntt(veiculoDto.Antt.IsEmptyUseNull())
                .SetarUF(veiculoDto.Uf.Morfar())
                .SetarCapacidadeKg(veiculoDto.CapacidadeKg)
                .SetarCapacidadeM3(veiculoDto.CapacidadeM3)
                .SetarRenavam(veiculoDto.Renavam.IsEmptyUseNull())
                .SetarTara(veiculoDto.Tara)
                .SetarTipoCarroceria(veiculoDto.TipoCarroceria)
                .SetarTipoRodado(veiculoDto.TipoRodado)
                .SetarClassificacaoVeiculo(veiculoDto.ClassificacaoVeiculo)
                .SetarTermoAutorizacaoFretamento(veiculoDto.TermoAutorizacaoFretamento.IsEmptyUseNull())
                .SetarNumeroRegistroEstadual(veiculoDto.NumeroRegistroEstadual.IsEmptyUseNull())
                .Criar();

            return veiculo;
        }

        public static IEnumerable<Veiculo> MorfarCollection(this IEnumerable<VeiculoDto> veiculosDto)
        {
            var veiculoDtoList = veiculosDto.ToListEmptyWhenNull();

            // The Select is lazy and runs over the argument, so entities are built only when the
            // result is enumerated, and again on every enumeration.
            if (veiculoDtoList.Any())
                return veiculosDto.Select(Morfar);

            return Enumerable.Empty<Veiculo>();
        }

        public static PessoaVeiculoMobileDto ProjectedAsPessoaVeiculoMobileDto(this Veiculo veiculo)
        {
            if (HelperObject.IsNull(veiculo)) return new PessoaVeiculoMobileDtoNull();

            // Uf is flattened to its Sigla string, so the mobile DTO carries only that code
            // instead of the full Uf DTO that ProjectedAsDto nests.
            var pessoaVeiculoMobileDto = new PessoaVeiculoMobileDto
            {
                Placa = veiculo.Placa.ToStringEmptyWhenNull(),
                Antt = veiculo.Antt.ToStringEmptyWhenNull(),
                Uf = veiculo.Uf.Sigla.ToStringEmptyWhenNull()
            };

            return pessoaVeiculoMobileDto;
        }

        public static IEnumerable<PessoaVeiculoMobileDto> ProjectedAsPessoaVeiculoMobileCollectionDto(this IEnumerable<Veiculo> veiculos)
        {
            var veiculosList = veiculos.ToListEmptyWhenNull();

            if (veiculosList.Any())
            {
                // Each vehicle goes through ProjectedAsPessoaVeiculoMobileDto, so a null entry in
                // the list becomes a PessoaVeiculoMobileDtoNull rather than null.
                var pessoaVeiculoMobileDto = veiculosList.Select(ProjectedAsPessoaVeiculoMobileDto).ToList();

                return pessoaVeiculoMobileDto;
            }

            return Enumerable.Empty<PessoaVeiculoMobileDto>();
        }
    }
}
