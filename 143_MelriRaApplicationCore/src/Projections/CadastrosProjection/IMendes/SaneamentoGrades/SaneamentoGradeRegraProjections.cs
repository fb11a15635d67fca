/*
 * Projects rule lists from the Retorno service types or the Dominio aggregate types into
 * SaneamentoGradeRegraDto. Each rule carries only its UF entries, which are projected through the
 * uFs collection projection and copied into a new list. The collection methods return
 * Enumerable.Empty when the listed source has no items.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Dominio = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades;
using Retorno = MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.IMendes.SaneamentoGrades
{
    public static class SaneamentoGradeRegraProjections
    {
        public static SaneamentoGradeRegraDto ProjectedAsDto(this Retorno.Regra regra)
        {
            return new SaneamentoGradeRegraDto
            {
                Ufs = new List<SaneamentoGradeUfDto>(regra.uFs.ProjectedAsCollectionDto())
            };
        }

        public static IEnumerable<SaneamentoGradeRegraDto> ProjectedAsCollectionDto(this IEnumerable<Retorno.Regra> regras)
        {
            var itens = regras.ToListEmptyWhenNull();
            // Select is deferred, so rule DTOs are built each time the result is enumerated,
            // producing new instances on every pass.
            return itens.Any() ? itens.Select(ProjectedAsDto) : Enumerable.Empty<SaneamentoGradeRegraDto>();
        }

        public static SaneamentoGradeRegraDto ProjectedAsDto(this Dominio.Regra regra)
        {
            return new SaneamentoGradeRegraDto
            {
                Ufs = new List<SaneamentoGradeUfDto>(regra.uFs.ProjectedAsCollectionDto())
            };
        }

        public static IEnumerable<SaneamentoGradeRegraDto> ProjectedAsCollectionDto(this IEnumerable<Dominio.Regra> regras)
        {
            var itens = regras.ToListEmptyWhenNull();
            return itens.Any() ? itens.Select(ProjectedAsDto) : Enumerable.Empty<SaneamentoGradeRegraDto>();
        }
    }
}
