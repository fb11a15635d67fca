/*
 * Maps a Frentista to a FrentistaDto that holds only Codigo, and back. An absent entity becomes
 * FrentistaDtoNull, and that null object maps back to null.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class FrentistaProjection
    {
        public static FrentistaDto ProjectedAsDto(this Frentista frentista)
        {
            if (frentista.IsNotNull())
            {
                return new FrentistaDto
                {
                    Codigo = frentista.Codigo
                };
            }
            return new FrentistaDtoNull();
        }

        public static Frentista Morfar(this FrentistaDto frentistaDto)
        {
            // Init starts the factory chain, SetarCodigo supplies the only field, and Criar
            // produces the entity.
            return !frentistaDto.Is<FrentistaDtoNull>()
                        ? FluentFactory<FrentistaFactory>.Init().SetarCodigo(frentistaDto.Codigo).Criar()
                        : null;
        }
    }
}
