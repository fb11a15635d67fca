/*
 * Turns a stored product-consultation log entity into its DTO, either one entry at a time or as a
 * sequence. Each log holds pairs of tax fields, a Base value and an Api value for the same item,
 * and the projection keeps both sides of every pair next to each other in the DTO. The collection
 * method sends each element through the single-entity method, so a change to the field mapping
 * only has to be made in one place.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ConsultasProduto;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ConsultasProduto
{
    /// <summary>
    /// Holds no fields; both extension methods work only on the argument they receive.
    /// </summary>
    public static class ConsultaProdutoIMendesLogProjection
    {
        /// <summary>
        /// Builds the DTO in one object initializer, so every property is read from the entity at
        /// call time and nothing is cached. A null log is not checked here: reading its first
        /// property raises NullReferenceException before any DTO exists.
        /// </summary>
        public static ConsultaProdutoIMendesLogDto ProjectedAsDto(this ConsultaProdutoIMendesLog consultaProdutoLog)
        {
            // Text and code fields go through ToStringEmptyWhenNull, while rates, reductions and
            // percentages are copied unchanged. Several Base codes (CfopBase, CstIcmsBase,
            // CstPisBase, CstCofinsBase, CodigoEnquadramentoIpiBase) are copied directly even
            // though their Api counterparts are converted, so a change to either side has to match
            // the DTO property type. NomeUsuario is lowercased before PrimeiraLetraMaiuscula runs,
            // and the ?. together with ?? string.Empty turns a null name into an empty string
            // without calling either method. TributacaoEcf values pass through RetornarDescricao
            // first, and DataInclusao passes through ToLocalTime.
            return new ConsultaProdutoIMendesLogDto
                   {
                       CodigoInterno = consultaProdutoLog.CodigoInterno.ToStringEmptyWhenNull(),
                       CodigoBarras = consultaProdutoLog.CodigoBarras.ToStringEmptyWhenNull(),
                       Descricao = consultaProdutoLog.Descricao.ToStringEmptyWhenNull(),
                       NomeUsuario = consultaProdutoLog.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                       ProdutoEmpresaReferencia = consultaProdutoLog.ProdutoEmpresaReferencia.ToStringOrEmpty(),
                       Uf = consultaProdutoLog.Uf.ToStringEmptyWhenNull(),
                       NcmBase = consultaProdutoLog.NcmBase.ToStringEmptyWhenNull(),
                       NcmApi = consultaProdutoLog.NcmApi.ToStringEmptyWhenNull(),
                       CfopBase = consultaProdutoLog.CfopBase,
                       CfopApi = consultaProdutoLog.CfopApi,
                       CestBase = consultaProdutoLog.CestBase.ToStringEmptyWhenNull(),
                       CestApi = consultaProdutoLog.CestApi.ToStringEmptyWhenNull(),
                       CstIcmsBase = consultaProdutoLog.CstIcmsBase,
                       CstIcmsApi = consultaProdutoLog.CstIcmsApi.ToStringEmptyWhenNull(),
                       AliquotaIcmsBase = consultaProdutoLog.AliquotaIcmsBase,
                       AliquotaIcmsApi = consultaProdutoLog.AliquotaIcmsApi,
                       AliquotaIcmsStBase = consultaProdutoLog.AliquotaIcmsStBase,
                       AliquotaIcmsStApi = consultaProdutoLog.AliquotaIcmsStApi,
                       AliquotaReducaoBaseCalculoIcmsBase = consultaProdutoLog.AliquotaReducaoBaseCalculoIcmsBase,
                       AliquotaReducaoBaseCalculoIcmsApi = consultaProdutoLog.AliquotaReducaoBaseCalculoIcmsApi,
                       AliquotaReducaoBaseCalculoIcmsStBase = consultaProdutoLog.AliquotaReducaoBaseCalculoIcmsStBase,
                       AliquotaReducaoBaseCalculoIcmsStApi = consultaProdutoLog.AliquotaReducaoBaseCalculoIcmsStApi,
                       AliquotaMvaBase = consultaProdutoLog.AliquotaMvaBase,
                       AliquotaMvaApi = consultaProdutoLog.AliquotaMvaApi,
                       AliquotaIcmsEcfBase = consultaProdutoLog.AliquotaIcmsEcfBase,
                       AliquotaIcmsEcfApi = consultaProdutoLog.AliquotaIcmsEcfApi,
                       AliquotaFcpBase = consultaProdutoLog.AliquotaFcpBase,
                       AliquotaFcpApi = consultaProdutoLog.AliquotaFcpApi,
                       CodigoBeneficioFiscalUfBase = consultaProdutoLog.CodigoBeneficioFiscalUfBase.ToStringEmptyWhenNull(),
                       CodigoBeneficioFiscalUfApi = consultaProdutoLog.CodigoBeneficioFiscalUfApi.ToStringEmptyWhenNull(),
                       PercentualIcmsEfetivoBase = consultaProdutoLog.PercentualIcmsEfetivoBase,
                       PercentualIcmsEfetivoApi = consultaProdutoLog.PercentualIcmsEfetivoApi,
                       ReducaoBaseCalculoIcmsEfetivoBase = consultaProdutoLog.ReducaoBaseCalculoIcmsEfetivoBase,
                       ReducaoBaseCalculoIcmsEfetivoApi = consultaProdutoLog.ReducaoBaseCalculoIcmsEfetivoApi,
                       CstCbsBase = consultaProdutoLog.CstCbsBase.ToStringEmptyWhenNull(),
                       CstCbsApi = consultaProdutoLog.CstCbsApi.ToStringEmptyWhenNull(),
                       ClassificacaoTributariaCbsBase = consultaProdutoLog.ClassificacaoTributariaCbsBase.ToStringEmptyWhenNull(),
                       ClassificacaoTributariaCbsApi = consultaProdutoLog.ClassificacaoTributariaCbsApi.ToStringEmptyWhenNull(),
                       AliquotaCbsBase = consultaProdutoLog.AliquotaCbsBase,
                       AliquotaCbsApi = consultaProdutoLog.AliquotaCbsApi,
                       ReducaoCbsBase = consultaProdutoLog.ReducaoCbsBase,
                       ReducaoCbsApi = consultaProdutoLog.ReducaoCbsApi,
                       CstIbsBase = consultaProdutoLog.CstIbsBase.ToStringEmptyWhenNull(),
                       CstIbsApi = consultaProdutoLog.CstIbsApi.ToStringEmptyWhenNull(),
                       ClassificacaoTributariaIbsBase = consultaProdutoLog.ClassificacaoTributariaIbsBase.ToStringEmptyWhenNull(),
                       ClassificacaoTributariaIbsApi = consultaProdutoLog.ClassificacaoTributariaIbsApi.ToStringEmptyWhenNull(),
                       AliquotaIbsBase = consultaProdutoLog.AliquotaIbsBase,
                       AliquotaIbsApi = consultaProdutoLog.AliquotaIbsApi,
                       ReducaoIbsBase = consultaProdutoLog.ReducaoIbsBase,
                       ReducaoIbsApi = consultaProdutoLog.ReducaoIbsApi,
                       AliquotaIsBase = consultaProdutoLog.AliquotaIsBase,
                       AliquotaIsApi = consultaProdutoLog.AliquotaIsApi,
                       ReducaoIsBase = consultaProdutoLog.ReducaoIsBase,
                       ReducaoIsApi = consultaProdutoLog.ReducaoIsApi,
                       AliquotaIbsMunicipalBase = consultaProdutoLog.AliquotaIbsMunicipalBase,
                       AliquotaIbsMunicipalApi = consultaProdutoLog.AliquotaIbsMunicipalApi,
                       TributacaoEcfBase = consultaProdutoLog.TributacaoEcfBase.RetornarDescricao().ToStringEmptyWhenNull(),
                       TributacaoEcfApi = consultaProdutoLog.TributacaoEcfApi.RetornarDescricao().ToStringEmptyWhenNull(),
                       CstPisBase = consultaProdutoLog.CstPisBase,
                       CstPisApi = consultaProdutoLog.CstPisApi.ToStringEmptyWhenNull(),
                       AliquotaPisBase = consultaProdutoLog.AliquotaPisBase,
                       AliquotaPisApi = consultaProdutoLog.AliquotaPisApi,
                       CstCofinsBase = consultaProdutoLog.CstCofinsBase,
                       CstCofinsApi = consultaProdutoLog.CstCofinsApi.ToStringEmptyWhenNull(),
                       AliquotaCofinsBase = consultaProdutoLog.AliquotaCofinsBase,
                       AliquotaCofinsApi = consultaProdutoLog.AliquotaCofinsApi,
                       AliquotaIpiBase = consultaProdutoLog.AliquotaIpiBase,
                       AliquotaIpiApi = consultaProdutoLog.AliquotaIpiApi,
                       CodigoEnquadramentoIpiBase = consultaProdutoLog.CodigoEnquadramentoIpiBase,
                       CodigoEnquadramentoIpiApi = consultaProdutoLog.CodigoEnquadramentoIpiApi.ToStringEmptyWhenNull(),
                       DataInclusao = consultaProdutoLog.DataInclusao.ToLocalTime()
                   };
        }

        /// <summary>
        /// Maps a sequence of logs. The result is lazy: ProjectedAsDto runs for each entry only
        /// when the returned sequence is enumerated, and it runs again on every further
        /// enumeration.
        /// </summary>
        public static IEnumerable<ConsultaProdutoIMendesLogDto> ProjectedAsCollectionDto(
            this IEnumerable<ConsultaProdutoIMendesLog> consultasProdutoLog)
        {
            // Both Any and Select below use the list returned here, so neither of them enumerates
            // the original source again.
            var list = consultasProdutoLog.ToListEmptyWhenNull();

            // With no entries, the shared Enumerable.Empty instance is returned. Otherwise Select
            // wraps the list; for example, three logs yield three DTOs in the same order.
            return list.Any()
                       ? list.Select(ProjectedAsDto)
                       : Enumerable.Empty<ConsultaProdutoIMendesLogDto>();
        }
    }
}
