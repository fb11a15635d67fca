/*
 * Maps between Seguradora and SeguradoraDto without copying any field in either direction, so only
 * the null case carries information.
 */
namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    using Application.Main.Dto.Cadastros.Pessoas;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting;
    
    public static class SeguradoraProjection
    {
        public static SeguradoraDto ProjectedAsDto(this Seguradora seguradora)
        {
            if (HelperObject.IsNull(seguradora))
                return new SeguradoraDtoNull();

            // A non-null entity yields a new SeguradoraDto with default values.
            return new SeguradoraDto();
        }

        public static Seguradora Morfar(this SeguradoraDto seguradoraDto)
        {
            if (seguradoraDto.Is<SeguradoraDtoNull>())
                return null;

            // Any DTO other than a SeguradoraDtoNull yields whatever the factory builds with no
            // setters applied.
            return FluentFactory<SeguradoraFactory>.Init()
                .Criar();
        }
    }
}
