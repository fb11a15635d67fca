/*
 * Converts OperacaoFiscal entities to DTOs and back, carrying the CFOP, the CodigoContabil text
 * and five boolean flags copied one to one. The DTO holds a fully projected CFOP, but Morfar hands
 * only that CFOP's Codigo to the factory. An OperacaoFiscalDtoNull replaces an entity reported as
 * null, and Morfar returns null for one. The collection method materializes the input and projects
 * each item through ProjectedAsDto.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Domain.Main.Aggregates;

namespace MelriRa.Application.Core.Projections.CadastrosProjection
{
    public static class OperacaoFiscalProjection
    {
        public static OperacaoFiscalDto ProjectedAsDto(this OperacaoFiscal operacaoFiscal)
        {
            return operacaoFiscal.IsNull()
                ? (OperacaoFiscalDto)new OperacaoFiscalDtoNull()
                : (OperacaoFiscalDto)EntityProjection.ProjectedAsDto(new OperacaoFiscalDto
                {
                    Cfop = operacaoFiscal.Cfop.ProjectedAsDto(),
                    CodigoContabil = operacaoFiscal.CodigoContabil.ToStringEmptyWhenNull(),
                    CompoeTotalNota = operacaoFiscal.CompoeTotalNota,
                    GeraCreditoPisCofins = operacaoFiscal.GeraCreditoPisCofins,
                    MovimentaEstoque = operacaoFiscal.MovimentaEstoque,
                    MovimentaFinanceiro = operacaoFiscal.MovimentaFinanceiro,
                    GeraComissao = operacaoFiscal.GeraComissao
                }, operacaoFiscal);
        }

        public static OperacaoFiscal Morfar(this OperacaoFiscalDto operacaoFiscalDto)
        {
            if (!operacaoFiscalDto.Is<OperacaoFiscalDtoNull>())
                return FluentFactory<OperacaoFiscalFactory>.Init()
                                                           .SetarCodigoCFOP(operacaoFiscalDto.Cfop.Codigo)
                                                           .SetarCodigoContabil(operacaoFiscalDto.CodigoContabil.ToStringEmptyWhenNull())
                                                           .SetarCompoeTotalNota(operacaoFiscalDto.CompoeTotalNota)
                                                           .SetarGeraCreditoPisCofins(operacaoFiscalDto.GeraCreditoPisCofins)
                                                           .SetarMovimentaEstoque(operacaoFiscalDto.MovimentaEstoque)
                                                           .SetarMovimentaFinanceiro(operacaoFiscalDto.MovimentaFinanceiro)
                                                           .SetarGeraComissao(operacaoFiscalDto.GeraComissao)
                                                           .SetarAtivo(operacaoFiscalDto.Ativo)
                                                           .SetarVersao(operacaoFiscalDto.Versao)
                                                           .SetarId(operacaoFiscalDto.Id)
                                                           .Criar();

            return null;
        }

        public static IEnumerable<OperacaoFiscalDto> ProjectedAsCollectionDto(this IEnumerable<OperacaoFiscal> operacoesFiscais)
        {
            // The input is listed once, then projected lazily per enumeration. Empty input returns
            // an empty List<OperacaoFiscalDtoNull> through IEnumerable covariance.
            var operacoesFiscaisList = operacoesFiscais.ToListEmptyWhenNull();
            return operacoesFiscaisList.Any() ? operacoesFiscaisList.Select(ProjectedAsDto) : new List<OperacaoFiscalDtoNull>();
        }
    }
}
