/*
 * Converts special pricing conditions between the domain interface and its DTO, in both
 * directions. ProjectedAsDto copies the shared price, quantity and validity dates, then records
 * which concrete variant the object is by turning on one of four boolean flags through the private
 * helpers. A null input becomes a CondicaoEspecialDtoNull instance instead of null. Morfar
 * reverses the trip: it turns that null-object DTO back into null and otherwise passes every
 * field, flags included, to CondicaoEspecialFactory.
 */
namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public static class CondicaoEspecialProjection
    {
        public static CondicaoEspecialDto ProjectedAsDto(this ICondicaoEspecial condicaoEspecial)
        {
            // Returning the null-object DTO instead of null lets callers read its fields without
            // checking; Morfar recognises this type and maps it back to null.
            if (condicaoEspecial.IsNull())
            {
                return new CondicaoEspecialDtoNull();
            }

            var condicaoEspecialDto = new CondicaoEspecialDto
            {
                Preco = condicaoEspecial.Preco,
                DataVigenciaInicial = condicaoEspecial.DataVigenciaInicial,
                DataVigenciaFinal = condicaoEspecial.DataVigenciaFinal,
                Quantidade = condicaoEspecial.Quantidade,
                PrecoDiferenciadoUltimoItem = false,
                PrecoDiferenciadoTodosOsItens = false,
                PrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade = false,
                PercentualDescontoTodosOsItensAPartirDeterminadaQuantidade = false
            };

            condicaoEspecial.ToDo<CondicaoEspecialPrecoDiferenciadoUltimoItem>(x => ProjectedAsPrecoDiferenciadoUltimoItem(x, condicaoEspecialDto));
            condicaoEspecial.ToDo<CondicaoEspecialPrecoDiferenciadoTodosOsItens>(x => ProjectedAsPrecoDiferenciadoTodosOsItens(x, condicaoEspecialDto));
            condicaoEspecial.ToDo<CondicaoEspecialPrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade>(x => ProjectedAsPrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade(x, condicaoEspecialDto));
            condicaoEspecial.ToDo<CondicaoEspecialPercentualDescontoTodosOsItensAPartirDeterminadaQuantidade>(x => ProjectedAsPercentualDescontoTodosOsItensAPartirDeterminadaQuantidade(x, condicaoEspecialDto));
            return condicaoEspecialDto;
        }

        /// <summary>
        /// Sets only its own flag on the shared dto, and a null argument leaves the dto unchanged.
        /// The three helpers below follow the same pattern for their own variants.
        /// </summary>
        private static void ProjectedAsPrecoDiferenciadoUltimoItem(this CondicaoEspecialPrecoDiferenciadoUltimoItem precoDiferenciadoUltimoItem, CondicaoEspecialDto condicaoEspecialDto)
        {
            if (precoDiferenciadoUltimoItem.IsNull())
            {
                return;
            }
            condicaoEspecialDto.PrecoDiferenciadoUltimoItem = true;
        }

        private static void ProjectedAsPrecoDiferenciadoTodosOsItens(this CondicaoEspecialPrecoDiferenciadoTodosOsItens precoDiferenciadoTodosOsItens, CondicaoEspecialDto condicaoEspecialDto)
        {
            if (precoDiferenciadoTodosOsItens.IsNull())
            {
                return;
            }
            condicaoEspecialDto.PrecoDiferenciadoTodosOsItens = true;
        }

        private static void ProjectedAsPrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade(this CondicaoEspecialPrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade precoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade, CondicaoEspecialDto condicaoEspecialDto)
        {
            if (precoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade.IsNull())
            {
                return;
            }
            condicaoEspecialDto.PrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade = true;
        }

        private static void ProjectedAsPercentualDescontoTodosOsItensAPartirDeterminadaQuantidade(this CondicaoEspecialPercentualDescontoTodosOsItensAPartirDeterminadaQuantidade percentualDescontoTodosOsItensAPartirDeterminadaQuantidade, CondicaoEspecialDto condicaoEspecialDto)
        {
            if (percentualDescontoTodosOsItensAPartirDeterminadaQuantidade.IsNull())
            {
                return;
            }
            condicaoEspecialDto.PercentualDescontoTodosOsItensAPartirDeterminadaQuantidade = true;
        }

        /// <summary>
        /// Returns null for the null-object DTO, so a round trip through ProjectedAsDto keeps an
        /// absent condition absent. Otherwise the factory receives the price, the quantity, both
        /// validity dates and all four flags, and Criar builds the result from them.
        /// </summary>
        public static ICondicaoEspecial Morfar(this CondicaoEspecialDto condicaoEspecialDto)
        {
            return condicaoEspecialDto.Is<CondicaoEspecialDtoNull>() ? null : FluentFactory<CondicaoEspecialFactory>.Init()
                .SetarPreco(condicaoEspecialDto.Preco)
                .SetarQuantidade(condicaoEspecialDto.Quantidade)
                .SetarPrecoDiferenciadoUltimoItem(condicaoEspecialDto.PrecoDiferenciadoUltimoItem)
                .SetarPrecoDiferenciadoTodosOsItens(condicaoEspecialDto.PrecoDiferenciadoTodosOsItens)
                .SetarPrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade(condicaoEspecialDto.PrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade)
                .SetarPercentualDescontoTodosOsItensAPartirDeterminadaQuantidade(condicaoEspecialDto.PercentualDescontoTodosOsItensAPartirDeterminadaQuantidade)
                .SetarDataVigenciaInicial(condicaoEspecialDto.DataVigenciaInicial)
                .SetarDataVigenciaFinal(condicaoEspecialDto.DataVigenciaFinal)
                .Criar();
        }
    }
}
