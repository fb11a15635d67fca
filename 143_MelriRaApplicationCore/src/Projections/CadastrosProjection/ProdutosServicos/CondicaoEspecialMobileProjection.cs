/*
 * Converts special price conditions to and from the mobile DTO, where dates travel as day-first
 * text and the concrete kind of condition is carried as four booleans. ProjectedAsMobileDto sets
 * each flag by testing the runtime type, and MorfarMobile hands those flags back to the factory,
 * which decides the kind. Dates are formatted as text on the way out and parsed with the pt-BR
 * culture on the way in.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Globalization;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class CondicaoEspecialMobileProjection
    {
        public static CondicaoEspecialMobileDto ProjectedAsMobileDto(this ICondicaoEspecial condicaoEspecial)
        {
            // Unlike the other projections here, a null condition maps to null, not to a
            // null-object DTO.
            if (condicaoEspecial.IsNull())
                return null;

            return new CondicaoEspecialMobileDto()
            {
                Preco = condicaoEspecial.Preco,
                DataVigenciaInicial = condicaoEspecial.DataVigenciaInicial.ToString("dd/MM/yyyy HH:mm:ss"),
                DataVigenciaFinal = condicaoEspecial.DataVigenciaFinal.ToString("dd/MM/yyyy HH:mm:ss"),
                Quantidade = condicaoEspecial.Quantidade,
                PrecoDiferenciadoUltimoItem = condicaoEspecial.Is<CondicaoEspecialPrecoDiferenciadoUltimoItem>(),
                PrecoDiferenciadoTodosOsItens = condicaoEspecial.Is<CondicaoEspecialPrecoDiferenciadoTodosOsItens>(),
                PrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade = condicaoEspecial.Is<CondicaoEspecialPrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade>(),
                PercentualDescontoTodosOsItensAPartirDeterminadaQuantidade = condicaoEspecial.Is<CondicaoEspecialPercentualDescontoTodosOsItensAPartirDeterminadaQuantidade>()
            };
        }

        public static ICondicaoEspecial MorfarMobile(this CondicaoEspecialMobileDto condicaoEspecialDto)
        {
            if (!condicaoEspecialDto.IsNull())
            {
                return FluentFactory<CondicaoEspecialFactory>.Init()
                    .SetarPreco(condicaoEspecialDto.Preco)
                    .SetarQuantidade(condicaoEspecialDto.Quantidade)
                    .SetarPrecoDiferenciadoUltimoItem(condicaoEspecialDto.PrecoDiferenciadoUltimoItem)
                    .SetarPrecoDiferenciadoTodosOsItens(condicaoEspecialDto.PrecoDiferenciadoTodosOsItens)
                    .SetarPrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade(condicaoEspecialDto.PrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade)
                    .SetarPercentualDescontoTodosOsItensAPartirDeterminadaQuantidade(condicaoEspecialDto.PercentualDescontoTodosOsItensAPartirDeterminadaQuantidade)
                    .SetarDataVigenciaInicial(Convert.ToDateTime(condicaoEspecialDto.DataVigenciaInicial, new CultureInfo("pt-Br")))
                    .SetarDataVigenciaFinal(Convert.ToDateTime(condicaoEspecialDto.DataVigenciaFinal, new CultureInfo("pt-Br")))
                    .Criar();
            }

            return null;
        }
    }
}
