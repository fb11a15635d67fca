/*
 * Converts romaneio aggregates into DTOs and back, and flattens a set of them into one summary
 * report. ProjectedAsDto and ProjectedAsCollectionDto serve the read side and hand every nested
 * collection and the transportadora to their own projection extensions. Morfar serves the write
 * side through the domain factory's fluent setters, taking the company reference and user name
 * from the caller rather than the DTO. Null inputs become null-object DTOs on the way out and null
 * on the way in. The report method shares no state with the others: it fills three flat lists in
 * one pass and then groups the volume rows.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.RomaneiosConhecimentoTransporteEletronico
{
    public static class RomaneioConhecimentoTransporteEletronicoProjection
    {
        /// <summary>
        /// Nullable strings (Observacao, Motorista, Placa) become empty strings, while dates and
        /// numbers are copied as they are; Transportadora is taken from GetPessoa() rather than
        /// from a property.
        /// </summary>
        public static RomaneioConhecimentoTransporteEletronicoDto ProjectedAsDto(this Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico.RomaneioConhecimentoTransporteEletronico romaneio)
        {
            if (!romaneio.IsNull())
            {
                // The filled DTO is passed to a further ProjectedAsDto overload that also receives
                // the aggregate, and its result is cast back to the concrete DTO type, so that
                // overload must return this type or an InvalidCastException is thrown.
                return (RomaneioConhecimentoTransporteEletronicoDto)new RomaneioConhecimentoTransporteEletronicoDto
                {
                    ConhecimentoTransporteEletronicoReferenciados = romaneio.ConhecimentoTransporteEletronicoReferenciados.ProjectedAsCollectionDto(),
                    Numero = romaneio.Numero,
                    Observacao = romaneio.Observacao.ToStringEmptyWhenNull(),
                    Motorista = romaneio.Motorista.ToStringEmptyWhenNull(),
                    Placa = romaneio.Placa.ToStringEmptyWhenNull(),
                    DataChegada = romaneio.DataChegada,
                    DataSaida = romaneio.DataSaida,
                    Historicos = romaneio.Historicos.ProjectedAsCollectionDto(),
                    Situacao = romaneio.Situacao.ProjectedAsDto(),
                    SituacoesDisponiveis = romaneio.SituacoesDisponiveis.ProjectedAsCollectionDto(),
                    Transportadora = romaneio.GetPessoa().ProjectedAsDto(),
                    Tara = romaneio.Tara,
                    CapacidadeKg = romaneio.CapacidadeKg,
                    CapacidadeM3 = romaneio.CapacidadeM3,
                    Volumes = romaneio.Volumes.ProjectedAsCollectionDto(),
                    ImprimirVolumes = romaneio.ImprimirVolumes,
                    AgruparVolumesImpressao = romaneio.AgruparVolumesImpressao
                }.ProjectedAsDto(romaneio);
            }

            // A null aggregate yields a null-object DTO instance rather than null, so the caller
            // always receives an object.
            return new RomaneioConhecimentoTransporteEletronicoDtoNull();
        }

        /// <summary>
        /// The input is materialized first, with null becoming an empty list. An empty list returns
        /// an empty sequence typed as the null-object DTO, which is accepted as the base DTO
        /// sequence through covariance. Otherwise the Select is deferred: each aggregate is
        /// projected when the result is enumerated, and again on every further enumeration, and
        /// null elements become null-object DTOs.
        /// </summary>
        public static IEnumerable<RomaneioConhecimentoTransporteEletronicoDto> ProjectedAsCollectionDto(this IEnumerable<Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico.RomaneioConhecimentoTransporteEletronico> dtos)
        {
            var romaneiosConhecimentoTransporteEletronico = dtos.ToListEmptyWhenNull();
            if (!romaneiosConhecimentoTransporteEletronico.Any())
                return Enumerable.Empty<RomaneioConhecimentoTransporteEletronicoDtoNull>();
            return romaneiosConhecimentoTransporteEletronico.Select(ProjectedAsDto);
        }

        /// <summary>
        /// Id and Versao come from the DTO, while the company reference and user name come from the
        /// parameters. Nested CT-e references and volumes go through their MorfarCollection
        /// extensions, and Transportadora goes through its own Morfar. A DTO for which IsNull() is
        /// true gives null instead of an aggregate.
        /// </summary>
        public static Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico.RomaneioConhecimentoTransporteEletronico Morfar(
          this RomaneioConhecimentoTransporteEletronicoDto dto, string empreseReferencia, string nomeUsuario)
        {
            if (!dto.IsNull())

                return MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico.RomaneioConhecimentoTransporteEletronicoFactory.Init().SetarEmpresaReferencia(empreseReferencia)
                    .SetarObservacao(dto.Observacao)
                    .SetarMotorista(dto.Motorista)
                    .SetarPlaca(dto.Placa)
                    .SetarDataChegada(dto.DataChegada)
                    .SetarDataSaida(dto.DataSaida)
                    .SetarNumero(dto.Numero)
                    .SetarConhecimentoTransporteEletronicoReferenciados(dto.ConhecimentoTransporteEletronicoReferenciados.MorfarCollection())
                    .SetarId(dto.Id)
                    .SetarVersao(dto.Versao)
                    .SetarNomeUsuario(nomeUsuario)
                    .SetarTransportadora(dto.Transportadora.Morfar(false))
                    .SetarTara(dto.Tara)
                    .SetarCapacidadeKg(dto.CapacidadeKg)
                    .SetarCapacidadeM3(dto.CapacidadeM3)
                    .SetarVolumes(dto.Volumes.MorfarCollection())
                    .SetarImprimirVolumes(dto.ImprimirVolumes)
                    .SetarAgruparVolumesImpressao(dto.AgruparVolumesImpressao)
                    .Criar();

            return null;
        }

        public static RomaneioConhecimentoTransporteEletronicoResumoRelatorioDto ProjectedAsRomaneioConhecimentoTransporteEletronicoResumoRelatorioDto(this IEnumerable<Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico.RomaneioConhecimentoTransporteEletronico> romaneiosConhecimentoTransporteEletronico, IEnumerable<ObjectId> idsConhecimentosTransporteEletronico)
        {
            // Null input becomes an empty list, so the summary then holds empty header and CT-e
            // lists and an empty volume grouping.
            var listaRomaneiosConhecimentoTransporteEletronico = romaneiosConhecimentoTransporteEletronico.ToListEmptyWhenNull();

            var romaneiosConhecimentoTransporteEletronicoRelatorioDto = new List<RomaneioConhecimentoTransporteEletronicoRelatorioDto>();

            var conhecimentosTransporteEletronicoReferenciados = new List<ConhecimentoTransporteEletronicoReferenciadoDto>();

            var volumesRomaneioCarga = new List<VolumeRomaneioCargaRelatorioDto>();

            // Each romaneio adds one header row, its CT-e rows and its volume rows to three flat
            // lists, and the shown fields of those rows do not say which romaneio they came from.
            // Header strings are copied raw, without the empty-when-null conversion used in
            // ProjectedAsDto, and Data takes DataInclusao.
            foreach (var romaneioConhecimentoTransporteEletronico in listaRomaneiosConhecimentoTransporteEletronico)
            {
                //Add RomaneioConhecimentoTransporteEletronico
                romaneiosConhecimentoTransporteEletronicoRelatorioDto.Add(new RomaneioConhecimentoTransporteEletronicoRelatorioDto
                {
                    Numero = romaneioConhecimentoTransporteEletronico.Numero,
                    Observacao = romaneioConhecimentoTransporteEletronico.Observacao,
                    Data = romaneioConhecimentoTransporteEletronico.DataInclusao,
                    Motorista = romaneioConhecimentoTransporteEletronico.Motorista,
                    Placa = romaneioConhecimentoTransporteEletronico.Placa,
                    DataChegada = romaneioConhecimentoTransporteEletronico.DataChegada,
                    DataSaida = romaneioConhecimentoTransporteEletronico.DataSaida,
                });

                //Add ConhecimentoTransporteEletronicoReferenciado
                var ctes = idsConhecimentosTransporteEletronico.Any()
                    ? romaneioConhecimentoTransporteEletronico.ConhecimentoTransporteEletronicoReferenciados.Where(conhecimentoTransporteEletronico =>
                        conhecimentoTransporteEletronico.ConhecimentoTransporteEletronicoReferencia.In(idsConhecimentosTransporteEletronico.ToArray()))
                    : romaneioConhecimentoTransporteEletronico.ConhecimentoTransporteEletronicoReferenciados;

            // When the id set has items, only references whose
            // ConhecimentoTransporteEletronicoReferencia is in it are kept, and an empty id set
            // keeps all of them. The filter is lazy, but AddRange enumerates it immediately. The
            // reference ObjectId is written as a string through ToStringEmptyWhenDefault.
            conhecimentosTransporteEletronicoReferenciados.AddRange(ctes.Select(s =>
                new ConhecimentoTransporteEletronicoReferenciadoDto
                {
                    Numero = s.Numero,
                    DataHoraEmissao = s.DataHoraEmissao,
                    NomeTomador = s.NomeTomador.ToStringEmptyWhenNull(),
                    MunicipioTomador = s.MunicipioTomador.ToStringEmptyWhenNull(),
                    BairroTomador = s.BairroTomador.ToStringEmptyWhenNull(),
                    Total = s.Total,
                    ConhecimentoTransporteEletronicoReferencia = s.ConhecimentoTransporteEletronicoReferencia.ToStringEmptyWhenDefault(),
                }));

                //Add VolumeRomaneioCargaRelatorioDto
                var volumes = romaneioConhecimentoTransporteEletronico.Volumes;
                // Volume rows stay ungrouped here, one per volume of each romaneio, so that the
                // grouping below can merge matching volumes across romaneios.
                volumesRomaneioCarga.AddRange(volumes.Select(s =>
                    new VolumeRomaneioCargaRelatorioDto
                    {
                        Numeracao = s.Volume.Numeracao,
                        Especie = s.Volume.Especie,
                        Marca = s.Volume.Marca,
                        Quantidade = s.Volume.Quantidade,
                        PesoBruto = s.Volume.PesoBruto,
                        PesoLiquido = s.Volume.PesoLiquido,
                    }));
            }

            var romaneioConhecimentoTransporteEletronicoResumoRelatorioDto = new RomaneioConhecimentoTransporteEletronicoResumoRelatorioDto
            {
                RomaneiosConhecimentoTransporteEletronico = romaneiosConhecimentoTransporteEletronicoRelatorioDto,
                ConhecimentoTransporteEletronicoReferenciados = conhecimentosTransporteEletronicoReferenciados
            };
            // Rows from all romaneios are grouped by an anonymous key (Especie, Marca, Numeracao),
            // which compares by value, and Quantidade, PesoBruto and PesoLiquido are summed for
            // each group. For example, two rows with the same three keys and quantities 2 and 3
            // become one row with Quantidade 5. The query is assigned without being materialized,
            // so the grouping runs over the list filled above each time Volumes is enumerated.
            romaneioConhecimentoTransporteEletronicoResumoRelatorioDto.Volumes =
               volumesRomaneioCarga.GroupBy(g => new { g.Especie, g.Marca, g.Numeracao }).Select(s =>
                   new VolumeRomaneioConhecimentoTransporteEletronicoRelatorioDto
                   {
                       Numeracao = s.Key.Numeracao,
                       Especie = s.Key.Especie,
                       Marca = s.Key.Marca,
                       Quantidade = s.Sum(x => x.Quantidade),
                       PesoBruto = s.Sum(x => x.PesoBruto),
                       PesoLiquido = s.Sum(x => x.PesoLiquido),
                   });
            return romaneioConhecimentoTransporteEletronicoResumoRelatorioDto;
        }
    }
}
