/*
 * Converts the outros-serviços part of a CT-e between its domain object and its DTO, delegating
 * each nested collection and the federal tax to their own projection extensions. On the DTO side,
 * null is modelled by the ConhecimentoTransporteEletronicoOutrosServicosDtoNull type. A null
 * domain object therefore becomes that null-object, and on the way back that exact type becomes
 * null again.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class InformacaoConhecimentoTransporteOutrosServicosProjection
    {
        public static ConhecimentoTransporteEletronicoOutrosServicosDto ProjectedAsDto(this ConhecimentoTransporteEletronicoOutrosServicos obj)
        {
            // Null strings become empty strings in the DTO, and each nested part is projected by
            // its own extension.
            if (!obj.IsNull())
                return new ConhecimentoTransporteEletronicoOutrosServicosDto()
                {
                    ServicoPrestado = obj.ServicoPrestado.ToStringEmptyWhenNull(),
                    Quantidade = obj.Quantidade,
                    Seguros = obj.Seguros.ProjectedAsCollectionDto(),
                    DocumentosReferenciados = obj.DocumentosReferenciados.ProjectedAsCollectionDto(),
                    ImpostoFederal = obj.ImpostoFederal.ProjectedAsDto(),
                    Percursos = obj.Percursos.ProjectedAsCollectionDto()
                };

            // Callers receive an object rather than null, which Morfar below recognises by its
            // exact type.
            return new ConhecimentoTransporteEletronicoOutrosServicosDtoNull();
        }

        public static ConhecimentoTransporteEletronicoOutrosServicos Morfar(
            this ConhecimentoTransporteEletronicoOutrosServicosDto dto)
        {
            // Any DTO that is not exactly a DtoNull is rebuilt field by field, and an empty
            // ServicoPrestado is stored as null.
            if (!dto.IsExactlyObject<ConhecimentoTransporteEletronicoOutrosServicosDtoNull>())
                return ConhecimentoTransporteEletronicoOutrosServicos
                    .Criar()
                    .ComDocumentosFiscaisReferenciados(dto.DocumentosReferenciados.MorfarCollection())
                    .ComInformacoesSeguro(dto.Seguros.MorfarCollection())
                    .ComQuantidade(dto.Quantidade)
                    .ComServicoPrestado(dto.ServicoPrestado.IsEmptyUseNull())
                    .ComPercursos(dto.Percursos.MorfarCollection())
                    .ComImpostoFederal(dto.ImpostoFederal.Morfar())
                    ;
            return null;
        }
    }
}
