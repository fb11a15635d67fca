/*
 * Projects per-UF entries from the Retorno service types or the Dominio aggregate types into
 * SaneamentoGradeUfDto; the rule projections call it for their uFs lists. Each entry keeps its uf
 * code and mensagem as strings and hands its Cfop member to the matching ProjectedAsDto overload
 * for that type.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Dominio = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades;
using Retorno = MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.IMendes.SaneamentoGrades
{
    public static class SaneamentoGradeUfProjections
    {
        public static SaneamentoGradeUfDto ProjectedAsDto(this Retorno.Uf uf)
        {
            return new SaneamentoGradeUfDto
            {
                Uf = uf.uf.ToStringEmptyWhenNull(),
                Cfop = uf.Cfop.ProjectedAsDto(),
                Mensagem = uf.mensagem.ToStringEmptyWhenNull()
            };
        }

        public static IEnumerable<SaneamentoGradeUfDto> ProjectedAsCollectionDto(this IEnumerable<Retorno.Uf> ufs)
        {
            var itens = ufs.ToListEmptyWhenNull();
            // A source with no items yields Enumerable.Empty rather than an empty Select.
            return itens.Any() ? itens.Select(ProjectedAsDto) : Enumerable.Empty<SaneamentoGradeUfDto>();
        }

        public static SaneamentoGradeUfDto ProjectedAsDto(this Dominio.Uf uf)
        {
            return new SaneamentoGradeUfDto
            {
                Uf = uf.uf.ToStringEmptyWhenNull(),
                Cfop = uf.Cfop.ProjectedAsDto(),
                Mensagem = uf.mensagem.ToStringEmptyWhenNull()
            };
        }

        public static IEnumerable<SaneamentoGradeUfDto> ProjectedAsCollectionDto(this IEnumerable<Dominio.Uf> ufs)
        {
            var itens = ufs.ToListEmptyWhenNull();
            return itens.Any() ? itens.Select(ProjectedAsDto) : Enumerable.Empty<SaneamentoGradeUfDto>();
        }
    }
}
