/*
 * Converts the rounding/truncation indicator between its domain form and its DTO, using a
 * null-object convention in both directions. A null domain value becomes an
 * IndicadorArredondamentoTruncamentoDtoNull instance, and that DTO subtype turns back into null.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.IndicadoresArredondamentoTruncamento;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class IndicadorArredondamentoTruncamentoProjection
    {
        public static IndicadorArredondamentoTruncamentoDto ProjectedAsDto(this IndicadorArredondamentoTruncamento indicadorArredondamentoTruncamento)
        {
            if (!indicadorArredondamentoTruncamento.IsNull())
            {
                // Descricao and Indicador are copied as they are, without any null-to-empty
                // conversion.
                return new IndicadorArredondamentoTruncamentoDto()
                {
                    Descricao = indicadorArredondamentoTruncamento.Descricao,
                    Indicador = indicadorArredondamentoTruncamento.Indicador
                };
            }
            return new IndicadorArredondamentoTruncamentoDtoNull();
        }

        public static IndicadorArredondamentoTruncamento Morfar(this IndicadorArredondamentoTruncamentoDto indicadorArredondamentoTruncamentoDto)
        {
            // Only Indicador is passed to the factory, so the domain value is rebuilt from that
            // code alone and the DTO's Descricao is not carried back.
            if (!indicadorArredondamentoTruncamentoDto.Is<IndicadorArredondamentoTruncamentoDtoNull>())
            {
                return FluentFactory<IndicadorArredondamentoTruncamentoFactory>.Init().Criar(indicadorArredondamentoTruncamentoDto.Indicador);
            }
            return null;
        }
    }
}
