/*
 * Converts accountants between domain and DTO form in both directions. ProjectedAsDto nests the
 * CRC as a CRCDto through CRCProjection. Morfar flattens it again, handing the CRC number and UF
 * separately to ContabilistaFactory before Criar builds the entity.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class ContabilistaProjection
    {
        public static ContabilistaDto ProjectedAsDto(this Contabilista contabilista)
        {
            // Null input yields a ContabilistaDtoNull, the marker that Morfar below maps back to
            // null.
            if (HelperObject.IsNull(contabilista))
                return new ContabilistaDtoNull();

            return new ContabilistaDto()
            {
                Crc = contabilista.Crc.ProjectedAsDto(),
                CnpjContabilidade = contabilista.CnpjContabilidade.ToStringEmptyWhenNull(),
                PermitirPainelZenrizoContabil = contabilista.PermitirPainelZenrizoContabil
            };
        }

        public static Contabilista Morfar(this ContabilistaDto contabilistaDto)
        {
            // Only the ContabilistaDtoNull marker counts as absent. Any other DTO goes through the
            // factory, with Crc.Uf converted by its own Morfar.
            if (HelperObject.Is<ContabilistaDtoNull>(contabilistaDto))
                return null;

            return FluentFactory<ContabilistaFactory>
                .Init()
                .SetarNumeroCRC(contabilistaDto.Crc.Numero)
                .SetarUfCRC(contabilistaDto.Crc.Uf.Morfar())
                .SetarCnpjContabilidade(contabilistaDto.CnpjContabilidade)
                .SetarPermissaoZenrizoContabil(contabilistaDto.PermitirPainelZenrizoContabil)
                .Criar();
        }
        
    }
}
