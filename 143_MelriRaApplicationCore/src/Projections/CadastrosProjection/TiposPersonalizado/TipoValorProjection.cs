/*
 * Converts the value-kind model ITipoValor to TipoValorDto and back; null maps to TipoValorDtoNull
 * going out, and a TipoValorDtoNull maps to null coming back.
 */
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.TiposValor;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado
{
    public static class TipoValorProjection
    {
        public static TipoValorDto ProjectedAsDto(this ITipoValor tipoValor)
        {
            if (tipoValor.IsNull() == false)
            {
                return new TipoValorDto
                {
                    Descricao = tipoValor.Descricao.ToStringEmptyWhenNull(),
                    Codigo = tipoValor.Codigo
                };
            }

            return new TipoValorDtoNull();
        }

        public static ITipoValor Morfar(this TipoValorDto tipoValorDto)
        {
            if (tipoValorDto.Is<TipoValorDtoNull>() == false)
            {
                // Only the code is used on the way back, and the instance comes from the
                // TiposValor lookup, so the DTO's Descricao has no effect on the result.
                return TiposValor.ObterTipoValorPorCodigo(tipoValorDto.Codigo);
            }

            return null;
        }
    }
}
