/*
 * Converts Impressora aggregates and their nested DiaFuncionamento entries between domain objects
 * and DTOs. Impressora follows the null-object convention: null becomes ImpressoraDtoNull, and
 * ImpressoraDtoNull becomes null. DiaFuncionamento lists use plain empty sequences instead of
 * sentinels. Opening and closing times travel as "hh:mm" strings, and FormatarHora and MorfarHora
 * are the paired conversions for the two directions.
 */
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Impressoras;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Grupos
{
    public static class ImpressoraProjection
    {
        public static ImpressoraDto ProjectedAsDto(this Impressora impressora)
        {
            if (impressora.IsNotNull())
            {
                return (ImpressoraDto)new ImpressoraDto
                {
                    // Numeric and flag fields are copied directly, and strings pass through
                    // ToStringEmptyWhenNull. DiasFuncionamento is mapped by the DiaFuncionamento
                    // collection overload defined below.
                    AvancoPapel = impressora.AvancoPapel,
                    Descricao = impressora.Descricao.ToStringEmptyWhenNull(),
                    Caminho = impressora.Caminho.ToStringEmptyWhenNull(),
                    ImprimirEmFormadoDeEtiquetaDeConsumo = impressora.ImprimirEmFormadoDeEtiquetaDeConsumo,
                    MensagemRodapeEtiquetaConsumo = impressora.MensagemRodapeEtiquetaConsumo.ToStringEmptyWhenNull(),
                    ImprimirSenhaEtiquetaConsumo = impressora.ImprimirSenhaEtiquetaConsumo,
                    DiasFuncionamento = impressora.DiasFuncionamento.ProjectedAsCollectionDto(),
                }.ProjectedAsDto(impressora);
            }

            else
                return new ImpressoraDtoNull();
        }

        public static IEnumerable<ImpressoraDto> ProjectedAsCollectionDto(this IEnumerable<Impressora> impressoras)
        {
            var impressoraList = impressoras.ToListEmptyWhenNull();

            if (impressoraList.Any())
                return impressoraList.Select(ProjectedAsDto);
            else
                return new List<ImpressoraDtoNull>();
        }

        public static Impressora Morfar(this ImpressoraDto impressoraDto)
        {

            // Each field set in ProjectedAsDto's initializer is passed to the factory here,
            // together with Id, Ativo and Versao from the DTO.
            if (!impressoraDto.Is<ImpressoraDtoNull>())
            {
                return FluentFactory<ImpressoraFactory>.Init()
                                                       .SetarId(impressoraDto.Id)
                                                       .SetarAtivo(impressoraDto.Ativo)
                                                       .SetarVersao(impressoraDto.Versao)
                                                       .SetarDescricao(impressoraDto.Descricao)
                                                       .SetarCaminho(impressoraDto.Caminho)
                                                       .SetarAvancoPapel(impressoraDto.AvancoPapel)
                                                       .SetarImprimirEmFormadoDeEtiquetaDeConsumo(impressoraDto.ImprimirEmFormadoDeEtiquetaDeConsumo)
                                                       .SetarImprimirSenhaEtiquetaConsumo(impressoraDto.ImprimirSenhaEtiquetaConsumo)
                                                       .SetarMensagemRodapeEtiquetaConsumo(impressoraDto.MensagemRodapeEtiquetaConsumo)
                                                       .SetarDiasFuncionamento(impressoraDto.DiasFuncionamento.MorfarCollection())
                                                       .Criar();
            }
            else
                return null;
        }

        /// <summary>
        /// Expects a non-null diaFuncionamento, because it reads the members without a null check.
        /// Times go through FormatarHora, so 08:30 becomes "08:30" and TimeSpan.Zero becomes an
        /// empty string.
        /// </summary>
        public static DiaFuncionamentoDto ProjectedAsDto(this DiaFuncionamento diaFuncionamento)
        {
            return new DiaFuncionamentoDto()
            {
                DiaSemana = diaFuncionamento.DiaSemana,
                Abertura = FormatarHora(diaFuncionamento.Abertura),
                Fechamento = FormatarHora(diaFuncionamento.Fechamento)
            };
        }

        public static IEnumerable<DiaFuncionamentoDto> ProjectedAsCollectionDto(this IEnumerable<DiaFuncionamento> diasFuncionamento)
        {
            var diasFuncionamentoList = diasFuncionamento.ToListEmptyWhenNull();

            if (diasFuncionamentoList.Any())
                return diasFuncionamentoList.Select(ProjectedAsDto);

            // Unlike the Impressora collection, an empty day list yields an empty
            // DiaFuncionamentoDto sequence rather than a null-object list.
            return Enumerable.Empty<DiaFuncionamentoDto>();
        }

        /// <summary>
        /// MorfarHora reverses FormatarHora: "08:30" parses back to 08:30:00, and an empty or
        /// unparsable string becomes TimeSpan.Zero.
        /// </summary>
        public static DiaFuncionamento Morfar(this DiaFuncionamentoDto diaFuncionamentoDto)
        {
            return DiaFuncionamento.Criar()
                                   .ComDiaSemana(diaFuncionamentoDto.DiaSemana)
                                   .ComAbertura(MorfarHora(diaFuncionamentoDto.Abertura))
                                   .ComFechamento(MorfarHora(diaFuncionamentoDto.Fechamento))
                                   .Build();
        }

        /// <summary>
        /// Elements are not null-checked here. Each one is rebuilt by Morfar above when the
        /// deferred Select is enumerated, and an empty list yields an empty sequence, not null.
        /// </summary>
        public static IEnumerable<DiaFuncionamento> MorfarCollection(this IEnumerable<DiaFuncionamentoDto> diasFuncionamento)
        {
            var diasFuncionamentoList = diasFuncionamento.ToListEmptyWhenNull();

            if (diasFuncionamentoList.Any())
                return diasFuncionamentoList.Select(x => x.Morfar());

            return Enumerable.Empty<DiaFuncionamento>();
        }

        /// <summary>
        /// The hh\:mm format keeps only the hours and minutes components, so seconds and whole days
        /// are dropped: 1.02:15:40 formats as "02:15". Zero maps to an empty string, which
        /// MorfarHora turns back into Zero.
        /// </summary>
        private static string FormatarHora(TimeSpan hora)
        {
            if (hora != TimeSpan.Zero)
                return hora.ToString(@"hh\:mm");

            return string.Empty;
        }

        private static TimeSpan MorfarHora(string hora)
        {
            // TryParse reads the string using the current culture. Any failure, including an empty
            // string, falls back to TimeSpan.Zero instead of throwing.
            if (TimeSpan.TryParse(hora, out TimeSpan resultado))
                return resultado;

            return TimeSpan.Zero;
        }
    }
}
