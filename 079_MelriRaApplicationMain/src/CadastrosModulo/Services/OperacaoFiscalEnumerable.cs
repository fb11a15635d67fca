/*
 * Extension that swaps a percentage DTO's fiscal-operation reference for a full DTO looked up in a
 * supplied collection of fiscal operations.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    static class OperacaoFiscalEnumerable
    {
        public static void PreencherOperacaoFiscal(this IEnumerable<OperacaoFiscal> operacoesFiscais, PercentualDto percentualDto)
        {
            if (percentualDto is PercentualDtoNull)
                return;

            var id = percentualDto.OperacaoFiscal.Id;
            // Matches on the string form of each entity's Id; if nothing matches, FirstOrDefault
            // passes null to the projection.
            percentualDto.OperacaoFiscal = OperacaoFiscalProjection.ProjectedAsDto(operacoesFiscais.FirstOrDefault(x => x.Id.ToString() == id));
        }
    }
}
