/*
 * Maps infPDV objects to SaneamentoGradeInformacaoPdvDto, with one overload for the Retorno
 * service type and one for the Dominio aggregate type. Both overloads apply the same field
 * mapping, so a change to one must be mirrored in the other. Code fields are passed through
 * ToStringEmptyWhenNull, rates are copied unchanged, and the PDV symbol is resolved through
 * TributacaoPdvHelper.
 */
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Dominio = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades;
using Retorno = MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.IMendes.SaneamentoGrades
{
    public static class SaneamentoGradeInformacaoPdvProjections
    {
        public static SaneamentoGradeInformacaoPdvDto ProjectedAsDto(this Retorno.infPDV informacaoPdv)
        {
            // When IsNull reports the input as missing, the method returns an empty DTO instead of
            // null, so callers can read its properties without a check.
            if (informacaoPdv.IsNull()) return new SaneamentoGradeInformacaoPdvDto();

            return new SaneamentoGradeInformacaoPdvDto
            {
                Cst = informacaoPdv.cstICMS.ToStringEmptyWhenNull(),
                Csosn = informacaoPdv.csosn.ToStringEmptyWhenNull(),
                CstPisCofins = informacaoPdv.cstSai.ToStringEmptyWhenNull(),
                PercentualCofins = informacaoPdv.aliqCofins,
                PercentualPis = informacaoPdv.aliqPis,
                PercentualIcmsPdv = informacaoPdv.pICMSPDV,
                TributacaoEcf = TributacaoPdvHelper.ObterPorSimboloPdv(informacaoPdv.simbPDV),
            };
        }

        public static SaneamentoGradeInformacaoPdvDto ProjectedAsDto(this Dominio.infPDV informacaoPdv)
        {
            if (informacaoPdv.IsNull()) return new SaneamentoGradeInformacaoPdvDto();

            return new SaneamentoGradeInformacaoPdvDto
            {
                Cst = informacaoPdv.cstICMS.ToStringEmptyWhenNull(),
                Csosn = informacaoPdv.csosn.ToStringEmptyWhenNull(),
                CstPisCofins = informacaoPdv.cstSai.ToStringEmptyWhenNull(),
                PercentualCofins = informacaoPdv.aliqCofins,
                PercentualPis = informacaoPdv.aliqPis,
                PercentualIcmsPdv = informacaoPdv.pICMSPDV,
                TributacaoEcf = TributacaoPdvHelper.ObterPorSimboloPdv(informacaoPdv.simbPDV),
            };
        }
    }
}
