/*
 * Maps romaneio history entries between HistoricoRomaneioConhecimentoTransporteEletronico and its
 * DTO, with the situation converted by SituacaoMovimentacaoProjection in both directions. A null
 * entry becomes a HistoricoRomaneioConhecimentoTransporteEletronicoDtoNull, and that null-object
 * DTO turns back into default.
 */
namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.RomaneiosConhecimentoTransporteEletronico
{
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    using System.Linq;
    using System.Collections.Generic;
    
    public static class HistoricoRomaneioConhecimentoTransporteEletronicoProjection
    {
        public static HistoricoRomaneioConhecimentoTransporteEletronicoDto ProjectedAsDto(this HistoricoRomaneioConhecimentoTransporteEletronico historico)
        {
            // The entry's Data is mapped to DataHora. The user name is lower-cased before
            // PrimeiraLetraMaiuscula, so "ADMIN" reaches that helper as "admin". If NomeUsuario is
            // null, the ?. chain yields null and ?? puts an empty string in its place.
            if (!historico.IsNull())
                return new HistoricoRomaneioConhecimentoTransporteEletronicoDto()
                {
                    DataHora = historico.Data,
                    NomeUsuario = historico.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                    Observacao = historico.Observacao.ToStringEmptyWhenNull(),
                    Situacao = SituacaoMovimentacaoProjection.ProjectedAsDto(historico.Situacao)
                };

            return new HistoricoRomaneioConhecimentoTransporteEletronicoDtoNull();
        }

        public static IEnumerable<HistoricoRomaneioConhecimentoTransporteEletronicoDto> ProjectedAsCollectionDto(this IEnumerable<HistoricoRomaneioConhecimentoTransporteEletronico> historicos)
        {
            // An empty sequence gives Enumerable.Empty of the null-DTO type, which covariance
            // allows as the return type. Otherwise each entry is projected lazily through
            // ProjectedAsDto.
            if (!historicos.Any())
                return Enumerable.Empty<HistoricoRomaneioConhecimentoTransporteEletronicoDtoNull>();
            
            return historicos.Select(ProjectedAsDto);
        }

        public static HistoricoRomaneioConhecimentoTransporteEletronico Morfar(this HistoricoRomaneioConhecimentoTransporteEletronicoDto dto, string nomeUsuario)
        {
            // The entry is built from the DTO's situation, observation and DataHora. The user name
            // always comes from the nomeUsuario argument, not from the DTO, and Build ends the
            // chain.
            if (!dto.Is<HistoricoRomaneioConhecimentoTransporteEletronicoDtoNull>())
                return HistoricoRomaneioConhecimentoTransporteEletronico.Criar()
                                                                            .ComSituacao(SituacaoMovimentacaoProjection.Morfar(dto.Situacao))
                                                                            .ComNomeUsuario(nomeUsuario)
                                                                            .ComObservacao(dto.Observacao)
                                                                            .ComData(dto.DataHora)
                                                                            .Build();

            // Reached only for the null-object DTO, which yields
            // default(HistoricoRomaneioConhecimentoTransporteEletronico).
            return default(HistoricoRomaneioConhecimentoTransporteEletronico);
        }
    }
}
