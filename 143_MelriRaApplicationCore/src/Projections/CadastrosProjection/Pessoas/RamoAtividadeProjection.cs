/*
 * Translates a business-activity model into RamoAtividadeDto and back, carrying its Tipo and, for
 * restaurants, the table or customer-account mode. A missing value maps to RamoAtividadeDtoNull
 * outward and back to null inward.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RamosAtividade;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class RamoAtividadeProjection
    {
        public static RamoAtividadeDto ProjectedAsDto(this RamoAtividade ramoAtividade)
        {
            if (ramoAtividade.IsNull())
                return new RamoAtividadeDtoNull();

            return new RamoAtividadeDto
            {
                RamoDeAtividade = ramoAtividade.Tipo,
                TipoMesaContaCliente = ramoAtividade.Is<Restaurante>() ? ramoAtividade.To<Restaurante>().TipoMesaContaCliente : Infrastructure.Crosscutting.Enum.TipoMesaContaCliente.Nenhum
            };
        }

        public static RamoAtividade Morfar(this RamoAtividadeDto ramoAtividadeDto)
        {
            if (ramoAtividadeDto.Is<RamoAtividadeDtoNull>())
                return null;

            // Both setters are always called, so the factory receives a table mode even for
            // non-restaurant activities, where a DTO produced by ProjectedAsDto holds Nenhum.
            return
                FluentFactory<RamoAtividadeFactory>.Init()
                    .SetarRamoDeAtividade(ramoAtividadeDto.RamoDeAtividade)
                    .SetarTipoMesaContaCliente(ramoAtividadeDto.TipoMesaContaCliente)
                    .Criar();
        }
    }
}
