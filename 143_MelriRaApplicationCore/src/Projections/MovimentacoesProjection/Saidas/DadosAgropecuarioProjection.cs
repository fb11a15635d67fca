/*
 * Maps the agricultural data of an outgoing movement, with its pesticide-prescription and
 * transit-guide parts, between domain objects and DTOs in both directions. Going to a DTO, a
 * missing domain object becomes the matching DtoNull null object; going back, a DtoNull becomes
 * null, so nested parts round-trip through the same convention. Each parent projection delegates
 * its nested parts to the classes below.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas
{
    public static class DadosAgropecuarioProjection
    {
        /// <summary>
        /// GerarGrupoAgropecuario is set true whenever a domain object exists; it is not read from
        /// the domain object.
        /// </summary>
        public static DadosAgropecuariosDto ProjectedAsDto(this DadosAgropecuarios dadosAgropecuarios)
        {
            if (dadosAgropecuarios.IsNull())
                return new DadosAgropecuariosDtoNull();

            return new DadosAgropecuariosDto
            {
                GerarGrupoAgropecuario = true,
                TipoAgropecuario = dadosAgropecuarios.TipoAgropecuario,
                Defensivo = dadosAgropecuarios.Defensivo.ProjectedAsDto(),
                GuiaTransito = dadosAgropecuarios.GuiaTransito.ProjectedAsDto()
            };
        }

        /// <summary>
        /// The nested Defensivo and GuiaTransito are converted first, so a null-object child
        /// becomes a null reference on the domain side.
        /// </summary>
        public static DadosAgropecuarios Morfar(this DadosAgropecuariosDto dto)
        {
            if (!dto.Is<DadosAgropecuariosDtoNull>())
            {
                return DadosAgropecuarios.Criar()
                   .ComDefensivo(dto.Defensivo.Morfar())
                   .ComGuiaTransito(dto.GuiaTransito.Morfar())
                   .ComTipoAgropecuario(dto.TipoAgropecuario);
            }
            else
            {
                return null;
            }
        }
    }

    public static class DefensivoProjection
    {
        public static DefensivoDto ProjectedAsDto(this Defensivo defensivo)
        {
            if (defensivo.IsNull())
                return new DefensivoDtoNull();

            // A null receipt number or CPF becomes an empty string. The DTO field
            // CpfResponsavelTecnico is filled from the domain property CpfResponsavel and fed back
            // through ComCpfResponsavel.
            return new DefensivoDto
            {
                NumeroReceituario = defensivo.NumeroReceituario.ToStringEmptyWhenNull(),
                CpfResponsavelTecnico = defensivo.CpfResponsavel.ToStringEmptyWhenNull()
            };
        }

        public static Defensivo Morfar(this DefensivoDto dto)
        {
            if (!dto.Is<DefensivoDtoNull>())
            {
                return Defensivo.Criar().ComNumeroReceituario(dto.NumeroReceituario)
                                        .ComCpfResponsavel(dto.CpfResponsavelTecnico);
            }
            else
            {
                return null;
            }
        }
    }
    public static class GuiaTransitoProjection
    {
        public static GuiaTransitoDto ProjectedAsDto(this GuiaTransito guia)
        {
            if (guia.IsNull())
                return new GuiaTransitoDtoNull();

            // SerieGuia is filled from the domain property SeriGuia, with null turned into an
            // empty string, while NumeroGuia is copied unchanged.
            return new GuiaTransitoDto
            {
                TipoGuiaTransito = guia.TipoGuiaTransito,
                UfEmissao = guia.UfEmissao.ProjectedAsDto(),
                SerieGuia = guia.SeriGuia.ToStringEmptyWhenNull(),
                NumeroGuia = guia.NumeroGuia
            };
        }

        public static GuiaTransito Morfar(this GuiaTransitoDto dto)
        {

            if (!dto.Is<GuiaTransitoDtoNull>())
            {
                // The emission state goes through its own Morfar; the remaining guide fields are
                // copied as given.
                return GuiaTransito.Criar().ComTipoGuiaTransito(dto.TipoGuiaTransito)
                                            .ComUfEmissao(dto.UfEmissao.Morfar())
                                            .ComSerieGuia(dto.SerieGuia)
                                            .ComNumeroGuia(dto.NumeroGuia);
            }
            else
            {
                return null;
            }
        }
    }
}
