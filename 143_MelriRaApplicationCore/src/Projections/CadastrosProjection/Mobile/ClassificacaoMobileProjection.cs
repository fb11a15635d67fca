/*
 * Maps a Classificacao to its mobile DTO, copying Codigo and Descricao; a null source yields an
 * empty DTO instead of an exception, so callers always get an object back.
 */
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    public static class ClassificacaoMobileProjection
    {
        public static ClassificacaoMobileDto ProjectedAsMobileDto(this Classificacao tipoCalculo)
        {
            if (!tipoCalculo.IsNull()) return new ClassificacaoMobileDto
            {
                Codigo = tipoCalculo.Codigo,
                Descricao = tipoCalculo.Descricao
            };
            return new ClassificacaoMobileDto();
        }
    }
}
