/*
 * Maps PIS/COFINS data from the Retorno service type or the Dominio aggregate type to
 * SaneamentoGradePisCofinsDto. Both overloads share one mapping. The entry and exit CSTs, nri and
 * ampLegal become strings through ToStringEmptyWhenNull. The PIS and COFINS rates and their
 * reduction percentages are copied unchanged.
 */
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Dominio = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades;
using Retorno = MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.IMendes.SaneamentoGrades
{
    public static class SaneamentoGradePisCofinsProjections
    {
        /// <summary>
        /// Requires a non-null pisCofins, because there is no IsNull fallback to an empty DTO as in
        /// the protocol projections.
        /// </summary>
        public static SaneamentoGradePisCofinsDto ProjectedAsDto(this Retorno.PisCofins pisCofins)
        {
            return new SaneamentoGradePisCofinsDto
            {
                CstEnt = pisCofins.cstEnt.ToStringEmptyWhenNull(),
                CstSai = pisCofins.cstSai.ToStringEmptyWhenNull(),
                PercentualPis = pisCofins.aliqPIS,
                PercentualCofins = pisCofins.aliqCOFINS,
                Nri = pisCofins.nri.ToStringEmptyWhenNull(),
                AmparoLegal = pisCofins.ampLegal.ToStringEmptyWhenNull(),
                PercentualReducaoPis = pisCofins.redPIS,
                PercentualReducaoCofins = pisCofins.redCofins
            };
        }

        public static SaneamentoGradePisCofinsDto ProjectedAsDto(this Dominio.PisCofins pisCofins)
        {
            return new SaneamentoGradePisCofinsDto
            {
                CstEnt = pisCofins.cstEnt.ToStringEmptyWhenNull(),
                CstSai = pisCofins.cstSai.ToStringEmptyWhenNull(),
                PercentualPis = pisCofins.aliqPIS,
                PercentualCofins = pisCofins.aliqCOFINS,
                Nri = pisCofins.nri.ToStringEmptyWhenNull(),
                AmparoLegal = pisCofins.ampLegal.ToStringEmptyWhenNull(),
                PercentualReducaoPis = pisCofins.redPIS,
                PercentualReducaoCofins = pisCofins.redCofins
            };
        }
    }
}
