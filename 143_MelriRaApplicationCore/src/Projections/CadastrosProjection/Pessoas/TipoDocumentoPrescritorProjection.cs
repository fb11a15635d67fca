/*
 * Projects a prescriber document type to TipoDocumentoPrescritorDto by copying its code and
 * description; only this outward direction exists.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Prescritores;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class TipoDocumentoPrescritorProjection
    {
        public static TipoDocumentoPrescritorDto ProjectedAsDto(this TipoDocumentoPrescritor tipoDocumentoPrescritor)
        {
            // A missing value becomes a TipoDocumentoPrescritorDtoNull rather than null, in the
            // same way as the other projections here.
            if (tipoDocumentoPrescritor.IsNull())
                return new TipoDocumentoPrescritorDtoNull();

            return new TipoDocumentoPrescritorDto
            {
                Codigo = tipoDocumentoPrescritor.Codigo,
                Descricao = tipoDocumentoPrescritor.Descricao,
            };
        }
    }
}
