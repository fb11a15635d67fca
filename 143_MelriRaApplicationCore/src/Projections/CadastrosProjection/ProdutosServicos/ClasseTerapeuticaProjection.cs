/*
 * Converts therapeutic classes between their domain and DTO forms. Projecting copies Codigo and
 * Descricao, while morphing back rebuilds the entity from Codigo alone.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ClassesTerapeutica;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class ClasseTerapeuticaProjection
    {
        public static ClasseTerapeuticaDto ProjectedAsDto(this ClasseTerapeutica classeTerapeutica)
        {
            if (!classeTerapeutica.IsNull())
            {
                return
                    new ClasseTerapeuticaDto
                    {
                        Codigo = classeTerapeutica.Codigo,
                        Descricao = classeTerapeutica.Descricao
                    };
            }

            // A null entity becomes the null-object DTO, so both branches hand callers a non-null
            // DTO.
            return new ClasseTerapeuticaDtoNull();
        }

        /// <summary>
        /// Only Codigo is passed to the factory, so any Descricao on the DTO is dropped.
        /// </summary>
        public static ClasseTerapeutica Morfar(this ClasseTerapeuticaDto classeTerapeuticaDto)
        {
            return FluentFactory<ClasseTerapeuticaFactory>.Init()
                .Criar(classeTerapeuticaDto.Codigo);
        }
    }
}
