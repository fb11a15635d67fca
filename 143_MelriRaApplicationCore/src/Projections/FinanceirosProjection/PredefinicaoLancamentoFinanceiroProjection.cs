/*
 * Translates PredefinicaoLancamentoFinanceiro entities to DTOs and back. The nested PlanoConta and
 * CentroCusto are handled by their own projections in both directions. The credit/debit kind
 * travels in the DTO only as its Codigo, and Morfar rebuilds it from that code. A null entity
 * becomes the DtoNull type, and that type maps back to null.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PredefinicaoLancamentosFinanceiros;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection
{
    public static class PredefinicaoLancamentoFinanceiroProjection
    {
        public static PredefinicaoLancamentoFinanceiroDto ProjectedAsDto(
          this PredefinicaoLancamentoFinanceiro predefinicaoLancamentoFinanceiro)
        {
            if (HelperObject.IsNull(predefinicaoLancamentoFinanceiro))
            {
                return new PredefinicaoLancamentoFinanceiroDtoNull();
            }
            // No Id is set here. Anything shared between entities is left to EntityProjection,
            // which receives the entity alongside the DTO.
            return EntityProjection.ProjectedAsDto(new PredefinicaoLancamentoFinanceiroDto
            {
                Descricao = HelperString.ToStringEmptyWhenNull(predefinicaoLancamentoFinanceiro.Descricao),
                Observacao = HelperString.ToStringEmptyWhenNull(predefinicaoLancamentoFinanceiro.Observacao),
                PlanoConta = PlanoContaProjection.ProjectedAsDto(predefinicaoLancamentoFinanceiro.PlanoConta),
                CentroCusto = CentroCustoProjection.ProjectedAsDto(predefinicaoLancamentoFinanceiro.CentroCusto),
                CreditoDebito = predefinicaoLancamentoFinanceiro.CreditoDebito.Codigo
            }, predefinicaoLancamentoFinanceiro)
            as PredefinicaoLancamentoFinanceiroDto;
        }

        public static IEnumerable<PredefinicaoLancamentoFinanceiroDto> ProjectedAsCollectionDto(
          this IEnumerable<PredefinicaoLancamentoFinanceiro> predefinicaoLancamentosFinanceiros)
        {
            var list = HelperIEnumerable.ToListEmptyWhenNull(predefinicaoLancamentosFinanceiros);
            if (list.Any())
            {
                return list.Select(ProjectedAsDto);
            }
            // An empty sequence of the null-object type is returned as the base DTO sequence
            // through IEnumerable covariance.
            IEnumerable<PredefinicaoLancamentoFinanceiroDto> result = Enumerable.Empty<PredefinicaoLancamentoFinanceiroDtoNull>();
            return result;
        }

        public static PredefinicaoLancamentoFinanceiro Morfar(
            this PredefinicaoLancamentoFinanceiroDto dto)
        {
            if (!HelperObject.Is<PredefinicaoLancamentoFinanceiroDtoNull>(dto))
            {
                // CreditoDebitoFactory is given the fixed value 0.01m plus the DTO's code. Only
                // the kind round-trips; no amount from the original entity is restored. The nested
                // CentroCusto and PlanoConta DTOs are rebuilt through their own Morfar methods.
                return PredefinicaoLancamentoFinanceiro.Criar().ComId(dto.Id).ComVersao(dto.Versao).ComAtivo(dto.Ativo).ComDescricao(dto.Descricao).ComObservacao(dto.Observacao).ComCentroCusto(CentroCustoProjection.Morfar(dto.CentroCusto)).ComPlanoConta(PlanoContaProjection.Morfar(dto.PlanoConta)).ComCreditoDebito(CreditoDebitoFactory.Init().SetarValor(0.01m).Criar(dto.CreditoDebito)).Build();
            }
            return null;
        }
    }
}
