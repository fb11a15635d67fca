/*
 * Maps a TributacaoEstadualIMendes aggregate and its Regra rules to DTOs, each field one to one. A
 * null aggregate becomes TributacaoEstadualIMendesDtoNull, and a null rule becomes
 * TributacaoEstadualIMendesRegraDtoNull. A null or empty rule collection becomes an empty
 * sequence. String fields are null-guarded to empty, numeric fields are copied unchanged, and
 * TributacaoEcf is turned into its description text.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesEstadual
{
    public static class TributacaoEstadualIMendesProjection
    {
        public static TributacaoEstadualIMendesDto ProjectedAsDto(this TributacaoEstadualIMendes tributacaoEstadualIMendes)
        {
            if (tributacaoEstadualIMendes.IsNotNull())
            {
                return new TributacaoEstadualIMendesDto
                {
                    Regras = tributacaoEstadualIMendes.Regras.ProjectedAsCollectionDto()
                };
            }

            return new TributacaoEstadualIMendesDtoNull();
        }

        public static IEnumerable<TributacaoEstadualIMendesRegraDto> ProjectedAsCollectionDto(this IEnumerable<Regra> regras)
        {
            // Null input becomes an empty list before the Any check.
            var listRegra = regras.ToListEmptyWhenNull();

            if (listRegra.Any())
            {
                // Each rule goes through ProjectedAsDto when enumerated, so a null element becomes
                // a RegraDtoNull.
                return listRegra.Select(ProjectedAsDto);
            }

            // Through covariance an empty List of the null-object type serves as an empty result
            // of the base DTO type.
            IEnumerable<TributacaoEstadualIMendesRegraDto> result = new List<TributacaoEstadualIMendesRegraDtoNull>();

            return result;
        }

        public static TributacaoEstadualIMendesRegraDto ProjectedAsDto(this Regra regra)
        {
            if (regra.IsNotNull())
            {
                return new TributacaoEstadualIMendesRegraDto
                {
                    Uf = regra.Uf.ToStringEmptyWhenNull(),
                    CfopVenda = regra.CfopVenda,
                    CodigoBeneficioFiscal = regra.CodigoBeneficioFiscal.ToStringEmptyWhenNull(),
                    CodigoSituacaoTributaria = regra.CodigoSituacaoTributaria.ToStringEmptyWhenNull(),
                    Fcp = regra.Fcp,
                    Iva = regra.Iva,
                    PercentualIcms = regra.PercentualIcms,
                    PercentualIcmsPdv = regra.PercentualIcmsPdv,
                    PercentualIcmsSt = regra.PercentualIcmsSt,
                    ReducaoBaseCalculoIcms = regra.ReducaoBaseCalculoIcms,
                    ReducaoBaseCalculoIcmsSt = regra.ReducaoBaseCalculoIcmsSt,
                    TributacaoEcf = regra.TributacaoEcf.RetornarDescricao().ToStringEmptyWhenNull(),
                    ReducaoBaseCalculoIcmsEfetivo = regra.ReducaoBaseCalculoIcmsEfetivo,
                    PercentualIcmsEfetivo = regra.PercentualIcmsEfetivo,
                    AmparoLegal = regra.AmparoLegal.ToStringEmptyWhenNull()
                };
            }

            return new TributacaoEstadualIMendesRegraDtoNull();
        }
    }
}
