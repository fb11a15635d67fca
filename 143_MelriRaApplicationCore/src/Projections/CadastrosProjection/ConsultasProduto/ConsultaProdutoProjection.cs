/*
 * Turns product lookup log entries into DTOs for display. Each tax field appears twice, a Base
 * value and an Api value, and both are copied unchanged so the two can be compared side by side.
 * Nullable text fields become empty strings, and the user name is normalised to lower case before
 * PrimeiraLetraMaiuscula is applied. The collection method projects entries lazily and gives an
 * empty sequence for null or empty input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ConsultasProduto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Data.Core;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ConsultasProduto
{
    public static class ConsultaProdutoProjection
    {
        public static ConsultaProdutoDto ProjectedAsDto(this ConsultaProdutoLog consultaProdutoLog)
        {
            ConsultaProdutoDto dto = new ConsultaProdutoDto
            {
                CodigoBarras = consultaProdutoLog.CodigoBarras.ToStringEmptyWhenNull(),
                Descricao = consultaProdutoLog.Descricao.ToStringEmptyWhenNull(),
                IdProdutoServicoEmpresa = consultaProdutoLog.ProdutoServicoEmpresaReferencia.ToStringOrEmpty(),
                NcmBase = consultaProdutoLog.NcmBase.ToStringEmptyWhenNull(),
                NcmApi = consultaProdutoLog.NcmApi.ToStringEmptyWhenNull(),
                CfopBase = consultaProdutoLog.CfopBase.ToStringEmptyWhenNull(),
                CfopApi = consultaProdutoLog.CfopApi.ToStringEmptyWhenNull(),
                CestBase = consultaProdutoLog.CestBase.ToStringEmptyWhenNull(),
                CestApi = consultaProdutoLog.CestApi.ToStringEmptyWhenNull(),
                CstIcmsBase = consultaProdutoLog.CstIcmsBase,
                CstIcmsApi = consultaProdutoLog.CstIcmsApi,
                AliquotaIcmsBase = consultaProdutoLog.AliquotaIcmsBase,
                AliquotaIcmsApi = consultaProdutoLog.AliquotaIcmsApi,
                TributacaoEcfBase = consultaProdutoLog.TributacaoEcfBase,
                AliquotaIcmsEcfBase = consultaProdutoLog.AliquotaIcmsEcfBase,
                CstPisBase = consultaProdutoLog.CstPisBase,
                CstPisApi = consultaProdutoLog.CstPisApi,
                AliquotaPisBase = consultaProdutoLog.AliquotaPisBase,
                AliquotaPisApi = consultaProdutoLog.AliquotaPisApi,
                CstCofinsBase = consultaProdutoLog.CstCofinsBase,
                CstCofinsApi = consultaProdutoLog.CstCofinsApi,
                AliquotaCofinsBase = consultaProdutoLog.AliquotaCofinsBase,
                AliquotaCofinsApi = consultaProdutoLog.AliquotaCofinsApi,
                NomeUsuario = consultaProdutoLog.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                DataInclusao = consultaProdutoLog.DataInclusao,
            };

            return dto;
        }

        public static IEnumerable<ConsultaProdutoDto> ProjectedAsCollectionDto(this IEnumerable<ConsultaProdutoLog> consultasProdutoLog)
        {
            List<ConsultaProdutoLog> consultasProdutoList = consultasProdutoLog.ToListEmptyWhenNull();

            // Select defers projection, so each log entry is converted only when the caller
            // enumerates the result.
            return consultasProdutoList.Any() ? consultasProdutoList.Select(ProjectedAsDto) : Enumerable.Empty<ConsultaProdutoDto>();
        }
    }
}
