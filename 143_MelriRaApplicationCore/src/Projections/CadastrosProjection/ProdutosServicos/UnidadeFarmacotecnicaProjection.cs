/*
 * Maps a pharmacotechnical unit model value to a DTO holding its code and description. A null
 * value returns UnidadeFarmacotecnicaDtoNull, so the result is never null. The description is
 * copied as is, with no empty-string substitution.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class UnidadeFarmacotecnicaProjection
    {
        public static UnidadeFarmacotecnicaDto ProjectedAsDto(this UnidadeFarmacotecnica unidadeFarmacotecnica)
        {
            return !HelperObject.IsNull(unidadeFarmacotecnica)
                ? new UnidadeFarmacotecnicaDto
                {
                    Codigo = unidadeFarmacotecnica.Codigo,
                    Descricao = unidadeFarmacotecnica.Descricao,
                }
                : new UnidadeFarmacotecnicaDtoNull();
        }
    }
}
