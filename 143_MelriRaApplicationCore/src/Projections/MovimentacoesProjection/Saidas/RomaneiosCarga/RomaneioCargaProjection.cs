/*
 * Maps RomaneioCarga aggregates to RomaneioCargaDto and back, and flattens a set of them into one
 * RomaneioCargaResumoRelatorioDto for reporting. ProjectedAsDto fills the DTO from the aggregate,
 * delegating each child collection to its own projection extension, and ProjectedAsCollectionDto
 * applies it to each element. Morfar reverses the mapping through the fluent RomaneioCargaFactory,
 * with the company reference and user name supplied by the caller rather than read from the DTO.
 * The report method walks each aggregate once, filling four lists, optionally filtered by movement
 * ids, and then groups items and volumes into summed totals.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosCarga;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.RomaneiosCarga
{
    public static class RomaneioCargaProjection
    {

        /// <summary>
        /// A null aggregate yields a RomaneioCargaDtoNull instead of null, so callers always get an
        /// object. Otherwise the filled DTO is passed with the aggregate to another ProjectedAsDto
        /// overload, and that result, cast back to RomaneioCargaDto, is returned.
        /// </summary>
        public static RomaneioCargaDto ProjectedAsDto(this Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosCarga.RomaneioCarga romaneio)
        {
            return !romaneio.IsNull() ?
                (RomaneioCargaDto)new RomaneioCargaDto()
                            {
                                Itens = romaneio.Itens.ProjectedAsCollectionDto(),
                                MovimentacoesReferenciadas = romaneio.MovimentacoesReferenciadases.ProjectedAsCollectionDto(),
                                Numero = romaneio.Numero,
                                Observacao = romaneio.Observacao.ToStringEmptyWhenNull(),
                                Motorista = romaneio.Motorista.ToStringEmptyWhenNull(),
                                Placa = romaneio.Placa.ToStringEmptyWhenNull(),
                                DataChegada = romaneio.DataChegada,
                                DataSaida = romaneio.DataSaida,
                                Volumes = romaneio.Volumes.ProjectedAsCollectionDto(),
                                ImprimirItens = romaneio.ImprimirItens,
                                AgruparItensImpressao = romaneio.AgruparItensImpressao,
                                ImprimirVolumes = romaneio.ImprimirVolumes,
                                AgruparVolumesImpressao = romaneio.AgruparVolumesImpressao,
                                Historicos = romaneio.Historicos.ProjectedAsCollectionDto(),
                                Situacao = romaneio.Situacao.ProjectedAsDto(),
                                SituacoesDisponiveis = romaneio.SituacoesDisponiveis.ProjectedAsCollectionDto(),
                                Transportadora = romaneio.GetPessoa().ProjectedAsDto(),
                                Tara = romaneio.Tara,
                                CapacidadeKg = romaneio.CapacidadeKg,
                                CapacidadeM3 = romaneio.CapacidadeM3
                            }.ProjectedAsDto(romaneio)
                : new RomaneioCargaDtoNull();
        }

        /// <summary>
        /// Despite its name, the parameter holds aggregates. A null or empty input returns an empty
        /// sequence typed as RomaneioCargaDtoNull, which is accepted because IEnumerable is
        /// covariant. Otherwise the Select is lazy, and each element, including a null one, goes
        /// through ProjectedAsDto.
        /// </summary>
        public static IEnumerable<RomaneioCargaDto> ProjectedAsCollectionDto(this IEnumerable<Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosCarga.RomaneioCarga> dtos)
        {
            var itens = dtos.ToListEmptyWhenNull();

            return !itens.Any() ? Enumerable.Empty<RomaneioCargaDtoNull>() : itens.Select(ProjectedAsDto);
        }

        /// <summary>
        /// Unlike ProjectedAsDto, a null DTO gives null here, not a null-object. Id and Versao are
        /// passed through so the rebuilt aggregate keeps its identity. Situacao, Historicos and
        /// SituacoesDisponiveis are not passed to the factory.
        /// </summary>
        public static Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosCarga.RomaneioCarga Morfar(this RomaneioCargaDto dto, string empreseReferencia, string nomeUsuario)
        {
            return
                !dto.IsNull() ?
                    FluentFactory<RomaneioCargaFactory>
                    .Init()
                         .SetarId(dto.Id)
                         .SetarVersao(dto.Versao)
                         .SetarEmpresaReferencia(empreseReferencia)
                         .SetarObservacao(dto.Observacao)
                         .SetarMotorista(dto.Motorista)
                         .SetarPlaca(dto.Placa)
                         .SetarDataChegada(dto.DataChegada)
                         .SetarDataSaida(dto.DataSaida)
                         .SetarItens(dto.Itens.MorfarCollection())
                         .SetarNumero(dto.Numero)
                         .SetarSetarMovimentacoesReferencias(dto.MovimentacoesReferenciadas.MorfarCollection())
                         .SetarVolumes(dto.Volumes.MorfarCollection())
                         .SetarImprimirItens(dto.ImprimirItens)
                         .SetarAgruparItensImpressao(dto.AgruparItensImpressao)
                         .SetarImprimirVolumes(dto.ImprimirVolumes)
                         .SetarAgruparVolumesImpressao(dto.AgruparVolumesImpressao)
                         .SetarNomeUsuario(nomeUsuario)
                         .SetarTransportadora(dto.Transportadora.Morfar(false))
                         .SetarTara(dto.Tara)
                         .SetarCapacidadeKg(dto.CapacidadeKg)
                         .SetarCapacidadeM3(dto.CapacidadeM3)
                    .Criar()
                        : null;
        }


        /// <summary>
        /// idsMovimentacoes must not be null, because Any() is called on it for every aggregate. An
        /// empty set means no filtering. A null romaneiosCarga is treated as an empty list and
        /// gives a summary with empty collections.
        /// </summary>
        public static RomaneioCargaResumoRelatorioDto ProjectedAsRomaneioCargaResumoRelatorioDto(
            this IEnumerable<Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosCarga.RomaneioCarga> romaneiosCarga, IEnumerable<ObjectId> idsMovimentacoes)
        {
            var itens = romaneiosCarga.ToListEmptyWhenNull();

            var romaneioCargaDtos = new List<RomaneioCargaRelatorioDto>();
            var romaneioCargaItemRelatorioDtos = new List<ItemRomaneioCargaRelatorioDto>();
            var volumeRomaneioCargasRelatorioDto = new List<VolumeRomaneioCargaRelatorioDto>();
            var movimentacoesReferenciadas = new List<MovimentacaoReferenciadaRelatorioDto>();
            
            // Each aggregate adds one header row and appends its possibly filtered items, volumes
            // and referenced movements to the shared lists. Grouping happens only after the loop.
            itens.ForEach(item =>
           {
               romaneioCargaDtos.Add(new RomaneioCargaRelatorioDto()
               {
                   Numero = item.Numero,
                   Observacao = item.Observacao,
                   Data = item.DataInclusao,
                   Motorista = item.Motorista,
                   Placa = item.Placa,
                   DataChegada = item.DataChegada,
                   DataSaida = item.DataSaida,
               });

               // Only items whose MovimentacaoReferencia is among the requested ids are kept. With
               // no ids, every item of the aggregate is kept.
               var itensRomaneioCarga = idsMovimentacoes.Any() ? item.Itens.Where(itemRomaneio => itemRomaneio.MovimentacaoReferencia.In(idsMovimentacoes.ToArray())) : item.Itens;

               romaneioCargaItemRelatorioDtos.AddRange(
                   itensRomaneioCarga.Select(s => new ItemRomaneioCargaRelatorioDto
                   {
                       CodigoInterno = s.CodigoInterno,
                       ProdutoDescricao = s.ProdutoDescricao,
                       Localizacao = s.Localizacao,
                       UnidadeMedida = s.UnidadeMedida,
                       Quantidade = s.Quantidade,
                       TotalPesoBruto = s.TotalPesoBruto
                   }));

               // The filtered volumes are reused below to count volumes per referenced movement,
               // so this filter and that count stay consistent.
               var volumesRelatorio = idsMovimentacoes.Any() ? item.Volumes.Where(volume => volume.MovimentacaoReferencia.In(idsMovimentacoes.ToArray())) : item.Volumes;
               
               volumeRomaneioCargasRelatorioDto.AddRange(
                 volumesRelatorio.Select(s => new VolumeRomaneioCargaRelatorioDto()
                 {
                     Numeracao = s.Volume.Numeracao,
                     Especie = s.Volume.Especie,
                     Marca = s.Volume.Marca,
                     Quantidade = s.Volume.Quantidade,
                     PesoBruto = s.Volume.PesoBruto,
                     PesoLiquido = s.Volume.PesoLiquido
                 }));

               // Referenced movements use the same id filter, so the report lists only the
               // movements whose items and volumes were selected.
               var movimentacoesRomaneio = idsMovimentacoes.Any() ? item.MovimentacoesReferenciadases.Where(movimentacao => movimentacao.MovimentacaoReferencia.In(idsMovimentacoes.ToArray())) : item.MovimentacoesReferenciadases;

               movimentacoesReferenciadas.AddRange(movimentacoesRomaneio.Select(s =>
               {
                   var dto = new MovimentacaoReferenciadaRelatorioDto()
                   {
                       Numero = s.Numero,
                       DataHoraEmissao = s.DataHoraEmissao,
                       NomePessoa = s.NomePessoa,
                       Total = s.Total
                   };

                   // Sums the quantities of this aggregate's filtered volumes that point at the
                   // same movement. For example, volumes of 2 and 3 for movement A give 5, and a
                   // movement with no volumes gives 0 because Sum over an empty sequence is 0.
                   dto.QuantidadeVolumes = volumesRelatorio.Where(x => x.MovimentacaoReferencia.Equals(s.MovimentacaoReferencia))?.Sum(a => a.Volume.Quantidade) ?? 0;
                   return dto;
               }));
           });

            // Header rows and referenced movements stay one entry per source and are not grouped.
            // Only items and volumes are merged below.
            var resumoRelatorio = new RomaneioCargaResumoRelatorioDto()
            {
                RomaneiosCarga = romaneioCargaDtos,
                MovimentacoesReferenciadas = movimentacoesReferenciadas
            };

            // Items that share all four key fields are merged, with Quantidade and TotalPesoBruto
            // summed. For example, two lines of the same product at the same Localizacao with 4
            // and 6 give one line of 10, while the same product at another Localizacao stays
            // separate. The query is lazy and runs when Itens is enumerated.
            resumoRelatorio.Itens = romaneioCargaItemRelatorioDtos.GroupBy(
                g => new { g.CodigoInterno, g.ProdutoDescricao, g.Localizacao, g.UnidadeMedida })
                .Select(s =>
                new ItemRomaneioCargaRelatorioDto()
                {
                    CodigoInterno = s.Key.CodigoInterno,
                    ProdutoDescricao = s.Key.ProdutoDescricao,
                    Localizacao = s.Key.Localizacao,
                    UnidadeMedida = s.Key.UnidadeMedida,
                    Quantidade = s.Sum(x => x.Quantidade),
                    TotalPesoBruto = s.Sum(x => x.TotalPesoBruto)
                }).OrderBy(x => x.Localizacao).ThenBy(x => x.ProdutoDescricao);

            // Volumes are merged by Especie, Marca and Numeracao, summing quantity and both
            // weights. No ordering is applied, so groups keep the order in which each key first
            // appears.
            resumoRelatorio.Volumes = volumeRomaneioCargasRelatorioDto.GroupBy(
             g => new { g.Especie, g.Marca, g.Numeracao })
             .Select(s => new VolumeRomaneioCargaRelatorioDto()
             {
                 Numeracao = s.Key.Numeracao,
                 Especie = s.Key.Especie,
                 Marca = s.Key.Marca,
                 Quantidade = s.Sum(x => x.Quantidade),
                 PesoBruto = s.Sum(x => x.PesoBruto),
                 PesoLiquido = s.Sum(x => x.PesoLiquido)
             });

            return resumoRelatorio;
        }
    }
}
