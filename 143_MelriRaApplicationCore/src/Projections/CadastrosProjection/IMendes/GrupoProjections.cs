/*
 * Converts the fiscal-rule groups returned by the IMendes client into GrupoRegraFiscalDto objects,
 * and turns such a DTO back into domain objects. A group's rule list, IPI part and PIS/COFINS part
 * are each handed to the projection class for that type, so the DTO nests RegraDto,
 * IpiRegraFiscalDto and PisCofinsRegraFiscalDto. MorfarGrupo builds the group-level
 * GrupoRegraFiscal with its PIS/COFINS and IPI children. MorfarRegras builds one Regra per state
 * rule and picks the situation code by tax regime.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using IMendesClient = MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.RegrasFiscais;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.IMendes
{
    public static class GrupoProjections
    {
        /// <summary>
        /// Text fields pass through ToStringEmptyWhenNull and code lists through
        /// ToListEmptyWhenNull. grupo.ipi and grupo.piscofins go straight to their projections,
        /// which read their members directly, so both must be present.
        /// </summary>
        public static GrupoRegraFiscalDto ProjectedAsDto(this IMendesClient.Grupo grupo)
        {
            return new GrupoRegraFiscalDto
            {
                Lista = grupo.lista.ToStringEmptyWhenNull(),
                Tipo = grupo.tipo.ToStringEmptyWhenNull(),
                Codigo = grupo.codigo,
                Produtos = grupo.produto.ToListEmptyWhenNull(),
                CodIMendes = grupo.codIMendes.ToListEmptyWhenNull(),
                Ncm = grupo.ncm.ToStringEmptyWhenNull(),
                Cest = grupo.cest.ToStringEmptyWhenNull(),
                CodigoAnp = grupo.codAnp.ToStringEmptyWhenNull(),
                Regras = new List<RegraDto>(grupo.regra.ProjectedAsCollectionDto()),
                Ipi = grupo.ipi.ProjectedAsDto(),
                PisCofins = grupo.piscofins.ProjectedAsDto()
            };
        }

        public static IEnumerable<GrupoRegraFiscalDto> ProjectedAsCollectionDto(this IEnumerable<IMendesClient.Grupo> grupos)
        {
            var gruposLista = grupos.ToListEmptyWhenNull();

            if (!gruposLista.Any())
                return Enumerable.Empty<GrupoRegraFiscalDto>();

            // Select is deferred, so each group is projected only when the result is enumerated,
            // and again on every enumeration.
            return gruposLista.Select(ProjectedAsDto);
        }

        public static IEnumerable<Regra> MorfarRegras(this GrupoRegraFiscalDto dto, RegimeTributario regimeTributario)
        {
            // Builds one domain Regra per RegraDto, lazily, so the regime check runs for each rule
            // as the sequence is enumerated. For any of the three Simples Nacional regimes the
            // CSOSN goes into the situation-code field, and otherwise the CST does; for example, a
            // SimplesNacionalMei regime gets regra.Csosn.
            return dto.Regras.Select(regra =>
                Regra.Criar()
                    .ComUf(regra.Uf)
                    .ComPercentualIcmsPdv(regra.PercentualIcmsPdv)
                    .ComTributacaoEcf(regra.TributacaoEcf)
                    .ComCodigoSituacaoTributaria((regimeTributario.Is<SimplesNacional>() ||
                                                  regimeTributario.Is<SimplesNacionalMei>() ||
                                                  regimeTributario.Is<SimplesNacionalMe>()) ? regra.Csosn : regra.Cst)
                    .ComPercentualIcms(regra.PercentualIcms)
                    .ComReducaoBaseCalculoIcms(regra.ReducaoBaseCalculoIcms)
                    .ComReducaoBaseCalculoIcmsSt(regra.ReducaoBaseCalculoIcmsSt)
                    .ComPercentualIcmsSt(regra.PercentualIcmsSt)
                    .ComIva(regra.Iva)
                    .ComFcp(regra.Fcp)
                    .ComCodigoBeneficioFiscal(regra.CodigoBeneficioFiscal)
                    .ComPercentualDiferimento(regra.PercentualDiferimento)
                    .ComCfopVenda(regra.CfopVenda)
                    .ComDesonerado(regra.Desonerado)
                    .ComIcmsDesonerado(regra.IcmsDesonerado)
                    .ComMotivoIcmsDesonerado(regra.MotivoIcmsDesonarado)
                    .ComReducaoBaseCalculoIcmsEfetivo(regra.ReducaoBaseCalculoIcmsEfetivo)
                    .ComPercentualIcmsEfetivo(regra.PercentualIcmsEfetivo).ComAmparoLegal(regra.AmparoLegal));
        }

        public static GrupoRegraFiscal MorfarGrupo(this GrupoRegraFiscalDto dto)
        {
            // A DTO with no PIS/COFINS or IPI part does not throw here. The null-conditional reads
            // pass null for the codes and 0 for the percentages, and both child objects are still
            // created.
            return
                GrupoRegraFiscal.Criar()
                .ComCest(dto.Cest)
                .ComNcm(dto.Ncm)
                .ComCodigoAnp(dto.CodigoAnp)
                .ComPisCofins(
                    GrupoRegraFiscalPisCofins.Criar()
                    .ComCstEntrada(dto.PisCofins?.CstEnt)
                    .ComCstSaida(dto.PisCofins?.CstSai)
                    .ComPercentualPis(dto.PisCofins?.PercentualPis ?? 0)
                    .ComPercentualCofins(dto.PisCofins?.PercentualCofins ?? 0)
                    .ComNri(dto.PisCofins?.Nri)
                    .ComAmparoLegal(dto.PisCofins?.AmparoLegal))
                .ComIpi(GrupoRegraFiscalIpi.Criar()
                    .ComCstEntrada(dto.Ipi?.CstEntrada)
                    .ComCstSaida(dto.Ipi?.CstSaida)
                    .ComPercentualIpi(dto.Ipi?.Percentual ?? 0)
                    .ComCodigoEnquadramento(dto.Ipi?.CodigoEnquadramento));
        }
    }
}
