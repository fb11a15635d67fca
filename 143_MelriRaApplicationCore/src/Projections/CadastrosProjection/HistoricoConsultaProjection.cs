/*
 * Projects HistoricoConsulta records into DTOs, copying the query details and normalising the user
 * name. A missing record maps to a null-object DTO, and an empty sequence maps to an empty one.
 */
using MelriRa.Application.Main.Dto.Cadastros.GuiaDaFarmaciaEAbcFarma;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.GuiaDaFarmaciaEAbcFarma;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection
{
    public static class HistoricoConsultaProjection
    {
        public static HistoricoConsultaDto ProjectAsDto(this HistoricoConsulta obj)
        {
            if (!obj.IsNull())
            {
                // NomeUsuario is lowercased before PrimeiraLetraMaiuscula is applied. A null name
                // skips both calls and ends as an empty string.
                return new HistoricoConsultaDto
                {
                    TipoHistoricoConsulta = obj.TipoHistoricoConsulta,
                    DataHora = obj.DataHora,
                    DataTabelaConsultada = obj.DataTabelaConsultada,
                    QuantidadeRetornadosConsulta = obj.QuantidadeRetornadosConsulta,
                    NomeUsuario = obj.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty
                };
            }
            return new HistoricoConsultaDtoNull();
        }

        public static IEnumerable<HistoricoConsultaDto> ProjectAsCollectionDto(this IEnumerable<HistoricoConsulta> objs)
        {
            var historicos = objs.ToListEmptyWhenNull();
            if (!historicos.Any())
            {
                // The empty sequence is typed by the null DTO and widened to the declared return
                // type through covariance.
                IEnumerable<HistoricoConsultaDto> semRegistro = Enumerable.Empty<HistoricoConsultaDtoNull>();
                return semRegistro;
            }
            return historicos.Select(ProjectAsDto);
        }
    }
}
