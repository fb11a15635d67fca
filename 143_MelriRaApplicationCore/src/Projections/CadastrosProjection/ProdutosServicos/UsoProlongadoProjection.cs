/*
 * Converts prolonged-use types from the model value to a DTO, returning UsoProlongadoDtoNull for
 * null. It converts from the DTO back to the domain type by handing only the code to a fluent
 * factory.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.TiposUsoProlongado;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.TiposUsoProlongado;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class UsoProlongadoProjection
    {
        public static UsoProlongadoDto ProjectedAsDto(this UsoProlongado usoProlongado)
        {
            return !HelperObject.IsNull(usoProlongado)
                ? new UsoProlongadoDto
                {
                    Codigo = usoProlongado.Codigo,
                    Descricao = usoProlongado.Descricao,
                }
                : new UsoProlongadoDtoNull();
        }

        public static UsoProlongado Morfar(this UsoProlongadoDto usoProlongadoDto)
        {
            // The DTO's Codigo is read without a null check, so the DTO must be non-null. Its
            // Descricao is not used.
            return FluentFactory<UsoProlongadoFactory>.Init()
                .Criar(usoProlongadoDto.Codigo);
        }
    }
}
