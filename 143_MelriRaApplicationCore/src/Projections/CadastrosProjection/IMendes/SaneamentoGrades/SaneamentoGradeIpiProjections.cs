/*
 * Copies IPI data from either the Retorno service type or the Dominio aggregate type into
 * SaneamentoGradeIpiDto, using the same mapping in both overloads. Code-like fields pass through
 * ToStringEmptyWhenNull, and aliqIPI is copied unchanged.
 */
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Dominio = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades;
using Retorno = MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.IMendes.SaneamentoGrades
{
    public static class SaneamentoGradeIpiProjections
    {
        /// <summary>
        /// Unlike the PDV and protocol projections, this method has no IsNull guard, so ipi must be
        /// non-null.
        /// </summary>
        public static SaneamentoGradeIpiDto ProjectedAsDto(this Retorno.Ipi ipi)
        {
            return new SaneamentoGradeIpiDto
            {
                CstEntrada = ipi.cstEnt.ToStringEmptyWhenNull(),
                CstSaida = ipi.cstSai.ToStringEmptyWhenNull(),
                Percentual = ipi.aliqIPI,
                CodigoEnquadramento = ipi.codenq.ToStringEmptyWhenNull(),
                Ex = ipi.ex.ToStringEmptyWhenNull()
            };
        }

        /// <summary>
        /// Keep this in step with the Retorno overload above; the two differ only in source type.
        /// </summary>
        public static SaneamentoGradeIpiDto ProjectedAsDto(this Dominio.Ipi ipi)
        {
            return new SaneamentoGradeIpiDto
            {
                CstEntrada = ipi.cstEnt.ToStringEmptyWhenNull(),
                CstSaida = ipi.cstSai.ToStringEmptyWhenNull(),
                Percentual = ipi.aliqIPI,
                CodigoEnquadramento = ipi.codenq.ToStringEmptyWhenNull(),
                Ex = ipi.ex.ToStringEmptyWhenNull()
            };
        }
    }
}
