/*
 * Declares cash-flow queries that all take a FluxoCaixaBaseDto. Obter returns a FluxoCaixaDto,
 * while the other members return the domain FluxoCaixa type or a list of it.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FluxosCaixa;

namespace MelriRa.Application.Core.Contracts.FinanceirosModulo
{
	public interface IFluxoCaixaAppService
	{
		FluxoCaixaDto Obter(FluxoCaixaBaseDto fluxoCaixaBaseDto);
		FluxoCaixa ObterFluxoCaixa(FluxoCaixaBaseDto fluxoCaixaBaseDto);
		FluxoCaixa ObterFluxoCaixaPendente(FluxoCaixaBaseDto fluxoCaixaBaseDto);
		IList<FluxoCaixa> ObterFluxosCaixaCompletosMensais(FluxoCaixaBaseDto fluxoCaixaBaseDto);
	}
}
