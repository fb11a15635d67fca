/*
 * Maps Prescritor entities to PrescritorDto and back, using the fluent PrescritorFactory rather
 * than a constructor on the way back. A null Prescritor projects to a PrescritorDtoNull, and a
 * PrescritorDtoNull maps back to null.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Prescritores;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class PrescritorProjection
    {
        public static PrescritorDto ProjectedAsDto(this Prescritor prescritor)
        {
            if (HelperObject.IsNull(prescritor))
                return new PrescritorDtoNull();

            var prescritorDto = new PrescritorDto
            {
                Numero = prescritor.Numero.ToStringEmptyWhenNull(),
                Uf = prescritor.Uf.ProjectedAsDto(),
                TipoDocumentoPrescritor = prescritor.TipoDocumentoPrescritor.ProjectedAsDto()
            };

            return prescritorDto;
        }

        public static Prescritor Morfar(this PrescritorDto prescritorDto)
        {
            if (HelperObject.Is<PrescritorDtoNull>(prescritorDto))
                return null;

            var prescritor = FluentFactory<PrescritorFactory>.Init()
                .SetarNumero(prescritorDto.Numero)
                .SetarUf(prescritorDto.Uf.Morfar())
                .SetarCodigoTipoDocumento(prescritorDto.TipoDocumentoPrescritor.Codigo)
                .Criar();

            return prescritor;
        }
    }
}
