/*
 * Maps a medicine-type model value to a DTO holding its code and description. A null value returns
 * TipoMedicamentoDtoNull, so the caller always receives an object rather than null.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.TiposMedicamento;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class TipoMedicamentoProjection
    {
        public static TipoMedicamentoDto ProjectedAsDto(this TipoMedicamento tipoMedicamento)
        {
            return !HelperObject.IsNull(tipoMedicamento)
                ? new TipoMedicamentoDto
                {
                    Codigo = tipoMedicamento.Codigo,
                    Descricao = tipoMedicamento.Descricao,
                }
                : new TipoMedicamentoDtoNull();
        }
    }
}
