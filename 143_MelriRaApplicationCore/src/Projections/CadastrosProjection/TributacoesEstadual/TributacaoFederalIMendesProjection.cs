/*
 * Projects a TributacaoFederalIMendes and its nested fiscal rule group into DTOs, one level at a
 * time. The top level goes to GrupoRegraFiscal, which goes to its PIS/COFINS and IPI parts. Each
 * level returns its own null-object DTO when its input is null, so the tree is always fully
 * populated. Null string fields become empty strings, and percentages are copied unchanged. The
 * projection only goes from domain to DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Core;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesEstadual
{
    public static class TributacaoFederalIMendesProjection
    {
        public static TributacaoFederalIMendesDto ProjectedAsDto(this TributacaoFederalIMendes tributacaoFederalIMendes)
        {
            if (HelperObject.IsNull(tributacaoFederalIMendes))
                return new TributacaoFederalIMendesDtoNull();

            var tributacaoFederalItemDto = new TributacaoFederalIMendesDto
            {
                GrupoRegraFiscal = tributacaoFederalIMendes.GrupoRegraFiscal.ProjectedAsDto()
            };

            return tributacaoFederalItemDto;
        }

        public static TributacaoFederalIMendesGrupoRegraFiscalDto ProjectedAsDto(this GrupoRegraFiscal grupoRegraFiscal)
        {
            if (HelperObject.IsNull(grupoRegraFiscal))
                return new TributacaoFederalIMendesGrupoRegraFiscalDtoNull();

            // NCM, CEST and ANP codes are normalised so a null becomes an empty string. The nested
            // parts go through the overloads below, which handle their own nulls.
            var grupoRegraFiscaltem = new TributacaoFederalIMendesGrupoRegraFiscalDto()
            {
                Ncm = HelperString.ToStringEmptyWhenNull(grupoRegraFiscal.Ncm),
                Cest = HelperString.ToStringEmptyWhenNull(grupoRegraFiscal.Cest),
                CodigoAnp = HelperString.ToStringEmptyWhenNull(grupoRegraFiscal.CodigoAnp),
                PisCofins =  grupoRegraFiscal.PisCofins.ProjectedAsDto(),
                Ipi = grupoRegraFiscal.Ipi.ProjectedAsDto(),
            };
            return grupoRegraFiscaltem;
        }

        public static GrupoRegraFiscalPisCofinsDto ProjectedAsDto(this GrupoRegraFiscalPisCofins grupoRegraFiscalPisCofins)
        {
            if (HelperObject.IsNull(grupoRegraFiscalPisCofins))
                return new GrupoRegraFiscalPisCofinsDtoNull();

            // The four text fields get the same null-to-empty treatment. PercentualPis and
            // PercentualCofins are copied as they are.
            var rfPisCofinsItem = new GrupoRegraFiscalPisCofinsDto()
            {
                CstEntrada = HelperString.ToStringEmptyWhenNull(grupoRegraFiscalPisCofins.CstEntrada),
                CstSaida = HelperString.ToStringEmptyWhenNull(grupoRegraFiscalPisCofins.CstSaida),
                Nri =HelperString.ToStringEmptyWhenNull(grupoRegraFiscalPisCofins.Nri),
                PercentualPis = grupoRegraFiscalPisCofins.PercentualPis,
                PercentualCofins = grupoRegraFiscalPisCofins.PercentualCofins,
                AmparoLegal = HelperString.ToStringEmptyWhenNull(grupoRegraFiscalPisCofins.AmparoLegal)
            };

            return rfPisCofinsItem;
        }

        public static GrupoRegraFiscalIpiDto ProjectedAsDto(this GrupoRegraFiscalIpi grupoRegraFiscalIpi)
        {
            if (HelperObject.IsNull(grupoRegraFiscalIpi))
                return new GrupoRegraFiscalIpiDtoNull();

            // CstEntrada, CstSaida and CodigoEnquadramento become empty strings when null, and
            // PercentualIpi is copied unchanged.
            var rfIpiItem = new GrupoRegraFiscalIpiDto()
            {
                CstEntrada = HelperString.ToStringEmptyWhenNull(grupoRegraFiscalIpi.CstEntrada),
                CstSaida = HelperString.ToStringEmptyWhenNull(grupoRegraFiscalIpi.CstSaida),
                CodigoEnquadramento = HelperString.ToStringEmptyWhenNull(grupoRegraFiscalIpi.CodigoEnquadramento),
                PercentualIpi = grupoRegraFiscalIpi.PercentualIpi
            };

            return rfIpiItem;
        }
    }
}
