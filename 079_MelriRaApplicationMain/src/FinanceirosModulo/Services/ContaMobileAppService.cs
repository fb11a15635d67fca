/*
 * Serves account data to mobile clients, and every public method returns an ApiData envelope: on
 * success it fills Data, and on any exception it stores only the exception message in Exception
 * instead of throwing. The account methods read all accounts through the read repository and
 * project them to mobile DTOs, and ObterContas also attaches each account's balance for one
 * company. The movement and cash-flow methods turn compact date strings into a range that runs
 * from the start of the first day to ToFinalDia of the last day. They then delegate to the
 * movement repository or to the cash-flow service. On failure these two methods set
 * TraceSourceLogFactory as the current log factory and log the request inputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa;
using MelriRa.Application.Core.Projections.CadastrosProjection.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Logging;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    public class ContaMobileAppService : IContaMobileAppService
    {
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IMovimentoContaRepositoryRead _movimentoContaRepositoryRead;
        private readonly IFluxoCaixaAppService _fluxoCaixaAppService;

        public ContaMobileAppService(IContaRepositoryRead contaRepositoryRead, IMovimentoContaRepositoryRead movimentoContaRepositoryRead, IFluxoCaixaAppService fluxoCaixaAppService)
        {
            _contaRepositoryRead = contaRepositoryRead;
            _movimentoContaRepositoryRead = movimentoContaRepositoryRead;
            _fluxoCaixaAppService = fluxoCaixaAppService;
        }

        /// <summary>
        /// Returns every account without filtering by company and leaves Saldo as the projection
        /// sets it; if the read fails, Data is not assigned.
        /// </summary>
        public async Task<ApiData<IEnumerable<ContaMobileDto>>> Obter(){

            var response = new ApiData<IEnumerable<ContaMobileDto>>();
            try{

        						var contas = await _contaRepositoryRead.FindAsync(EntitySpecification<Conta>.All());
        						response.Data = ContaMobileProjection.ProjectedAsMobileCollectionDto(contas);

            }catch(Exception e){
        						response.Exception = e.Message;
            }

            return response;
        }

        public async Task<ApiData<IEnumerable<ContaMobileDto>>> ObterContas(string empresaReferencia)
        {
            var response = new ApiData<IEnumerable<ContaMobileDto>>();

            try
            {
                var contas = await _contaRepositoryRead.FindAsync(EntitySpecification<Conta>.All());
                // The projection is materialized here so that the loop below changes the same DTO
                // objects that are returned; with a lazily built sequence, the assigned balances
                // could be lost when it is enumerated again.
                var contasProjetadas = ContaMobileProjection.ProjectedAsMobileCollectionDto(contas).ToListEmptyWhenNull().ToList();
                // Only the balances are filtered by company, so accounts that have no balance row
                // for this company still appear in the list.
                var saldoContas = _contaRepositoryRead.ObterSaldoConta(empresaReferencia).ToListEmptyWhenNull().ToList();
                foreach (var contaProjetada in contasProjetadas)
                {
                    // Parses the DTO Id with TryParseReferencia, compares it with each balance's
                    // ContaReferencia and takes the first match; if nothing matches, Saldo falls
                    // back to 0.
                    contaProjetada.Saldo = saldoContas.FirstOrDefault(x => x.ContaReferencia.Equals(HelperObjectId.TryParseReferencia(contaProjetada.Id)))?.Valor ?? 0;
                }
                response.Data = contasProjetadas;
            }
            catch (Exception e)
            {
                response.Exception = e.Message;
            }

            return response;
        }

        public async Task<ApiData<IEnumerable<ContaMovimentacaoMobileDto>>> ObterMovimentosConta(string dataInicial, string dataFinal, string empresaReferencia){
						var resultado = new ApiData<IEnumerable<ContaMovimentacaoMobileDto>>();
						try{

        						// Slices taken by CopiarTexto at offsets 0, 2 and 4 are joined as
        						// "a/b/c" and passed to DateTime.Parse, which uses the current
        						// culture, so the day and month order depends on it; malformed
        						// input throws and ends up in Exception.
        						var dInicial = DateTime.Parse(string.Format("{0}/{1}/{2}", dataInicial.CopiarTexto(0,2), dataInicial.CopiarTexto(2,2), dataInicial.CopiarTexto(4,8)));
        						var dFinal = DateTime.Parse(string.Format("{0}/{1}/{2}", dataFinal.CopiarTexto(0,2), dataFinal.CopiarTexto(2,2), dataFinal.CopiarTexto(4,8)));
        
        						// The start is truncated to midnight and the end is extended with
        						// ToFinalDia, so that movements made during the final day are
        						// included.
        						var fluxo = await _movimentoContaRepositoryRead.ObterSaldo(dInicial.Date, HelperDate.ToFinalDia(dFinal), empresaReferencia);
        
        						resultado.Data = ContaMovimentacaoMobileProjection.ProjectedAsCollectionMobileDto(fluxo);

						}catch(Exception e){
								// The log factory is set on every failure right before logging;
								// the message is a path-like string built from the raw arguments.
								LoggerFactory.SetCurrent(new TraceSourceLogFactory());
								LoggerFactory.CreateLog().LogError(string.Format("/obterMovimentosConta/{0}/{1}/{2}", dataInicial, dataFinal, empresaReferencia), e);
								resultado.Exception = e.Message;
						}

            return resultado;
        }

        /// <summary>
        /// Unlike the other methods this one is synchronous, because the cash-flow service call is
        /// not awaited.
        /// </summary>
        public ApiData<IEnumerable<FluxoCaixaMobileDto>> ObterFluxoCaixa(string dataInicial, string dataFinal, string contaReferencia, string empresaReferencia){
						var resultado = new ApiData<IEnumerable<FluxoCaixaMobileDto>>();
						try{

						var dInicial = DateTime.Parse(string.Format("{0}/{1}/{2}", dataInicial.CopiarTexto(0,2), dataInicial.CopiarTexto(2,2), dataInicial.CopiarTexto(4,8)));
						var dFinal = DateTime.Parse(string.Format("{0}/{1}/{2}", dataFinal.CopiarTexto(0,2), dataFinal.CopiarTexto(2,2), dataFinal.CopiarTexto(4,8)));

						// Consolidado is false and ContaId is set, which asks the cash-flow
						// service for a single account's flow over the same day-bounded range.
						var fluxoCaixaDto = new FluxoCaixaBaseDto{
								IdEmpresa = empresaReferencia,
								DataInicial = dInicial.Date,
								DataFinal = dFinal.ToFinalDia(),
								ContaId = contaReferencia,
								Consolidado = false
						};

						var fluxo = _fluxoCaixaAppService.Obter(fluxoCaixaDto);

						// The opening balance comes from fluxo.Saldo, and only ItensPendentes are
						// mapped; all dates are formatted as dd/MM/yyyy HH:mm strings.
						var fluxoMobile = new FluxoCaixaMobileDto{
								DataSaldoAnterior = fluxo.DataSaldoAnterior.ToString("dd/MM/yyyy HH:mm"),
								SaldoAnterior = fluxo.Saldo,
								Itens = fluxo.ItensPendentes.Select(item => new FluxoCaixaItemMobileDto{											
												Data = item.Data.ToString("dd/MM/yyyy HH:mm"),
												SaldoFinal = item.SaldoFinal,
												SaldoAnterior = item.SaldoAnterior,
												Saldo = item.Saldo,
												Pagar = item.Pagar,
												Receber = item.Receber
										}).ToListEmptyWhenNull()
						};

						// The single result is wrapped in a one-element list to fit the
						// collection-typed envelope.
						resultado.Data = new List<FluxoCaixaMobileDto>{ fluxoMobile };

						}catch(Exception e){
								LoggerFactory.SetCurrent(new TraceSourceLogFactory());
								LoggerFactory.CreateLog().LogError(string.Format("/obterFluxoCaixa/{0}/{1}/{2}/{3}", dataInicial, dataFinal, contaReferencia, empresaReferencia), e);
								resultado.Exception = e.Message;
						}

            return resultado;

        }
    }
}
