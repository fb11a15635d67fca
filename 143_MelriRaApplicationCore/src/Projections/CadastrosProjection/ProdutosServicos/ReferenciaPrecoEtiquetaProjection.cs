/*
 * Converts price-label reference values between the model type and its DTO. A missing value
 * becomes ReferenciaPrecoEtiquetaDtoNull in one direction and null in the other.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ReferenciasPrecoEtiqueta;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class ReferenciaPrecoEtiquetaProjection
    {
        public static ReferenciaPrecoEtiquetaDto ProjectAsDto(this ReferenciaPrecoEtiqueta referenciaPrecoEtiqueta)
        {
            if (HelperObject.IsNull(referenciaPrecoEtiqueta))
                return new ReferenciaPrecoEtiquetaDtoNull();

            return new ReferenciaPrecoEtiquetaDto
            {
                Codigo = referenciaPrecoEtiqueta.Codigo,
                Descricao = referenciaPrecoEtiqueta.Descricao,
                BaseCalculo = referenciaPrecoEtiqueta.BaseCalculoReferenciaPrecoEtiqueta
            };
        }

        public static ReferenciaPrecoEtiqueta Morfar(this ReferenciaPrecoEtiquetaDto referenciaPrecoEtiquetaDto)
        {
            // A Codigo of 0 counts as no reference, so a DTO with Codigo 0 returns null just as a
            // null DTO does. Only Codigo and BaseCalculo reach ReferenciaPrecoEtiqueta.Criar, and
            // the DTO's Descricao is dropped.
            if (HelperObject.IsNull(referenciaPrecoEtiquetaDto) || referenciaPrecoEtiquetaDto.Codigo == 0)
                return null;

            return ReferenciaPrecoEtiqueta.Criar(
                referenciaPrecoEtiquetaDto.Codigo,
                referenciaPrecoEtiquetaDto.BaseCalculo);
        }
    }
}
