/*
 * Converts between the Genero entity and GeneroDto in both directions: outward it copies the code
 * and description, and inward it rebuilds the entity from the code alone through GeneroFactory.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Generos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class GeneroProjection
    {
        public static GeneroDto ProjectedAsDto(this Genero genero)
        {
            // When IsNull reports no entity, a GeneroDtoNull is returned instead of null, so
            // callers always get an object.
            if (genero.IsNull())
                return new GeneroDtoNull();

            return new GeneroDto
            {
                Codigo = genero.Codigo,
                Descricao = genero.Descricao,
            };
        }

        public static Genero Morfar(this GeneroDto generoDto)
        {
            return 
                FluentFactory<GeneroFactory>.Init()
                    .Criar(generoDto.Codigo);
        }
    }

}
