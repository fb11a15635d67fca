/*
 * Converts medicine measurement units from the model value to a DTO. It also rebuilds the domain
 * type from a DTO through a fluent factory.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.UnidadesMedidaMedicamento;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.UnidadesMedidaMedicamento;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class UnidadeMedidaMedicamentoProjection
    {
        public static UnidadeMedidaMedicamentoDto ProjectedAsDto(this UnidadeMedidaMedicamento unidadeMedidaMedicamento)
        {
            // A null unit yields UnidadeMedidaMedicamentoDtoNull. Otherwise Codigo and Descricao
            // are copied unchanged.
            return !HelperObject.IsNull(unidadeMedidaMedicamento)
                ? new UnidadeMedidaMedicamentoDto
                {
                    Codigo = unidadeMedidaMedicamento.Codigo,
                    Descricao = unidadeMedidaMedicamento.Descricao,
                }
                : new UnidadeMedidaMedicamentoDtoNull();
        }

        /// <summary>
        /// Only Codigo is passed to the factory's Criar, so the DTO's Descricao plays no part in
        /// the result. The DTO is read directly, so it must be non-null.
        /// </summary>
        public static UnidadeMedidaMedicamento Morfar(this UnidadeMedidaMedicamentoDto unidadeMedidaMedicamentoDto)
        {
            return FluentFactory<UnidadeMedidaMedicamentoFactory>.Init()
                .Criar(unidadeMedidaMedicamentoDto.Codigo);
        }
    }
}
