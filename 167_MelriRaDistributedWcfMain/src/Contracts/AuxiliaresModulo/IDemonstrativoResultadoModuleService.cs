/*
 * Declares a WCF contract for annual financial and fiscal statements: balance sheets by chart of
 * accounts or by cost centre, account balances, receipts and payments, inventory, and goods cost
 * and profit. It is marked NoProtectedAttribute rather than the ProtectedAttribute used by most
 * contracts beside it. Each operation takes one parameter DTO and returns a task. The balance
 * sheet operations share BalanceteBaseDto and the balance and receipts operations share
 * FluxoCaixaBaseDto, so a change to either base type affects several operations at once.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
using MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [NoProtectedAttribute]
    [ServiceContract]
    public interface IDemonstrativoResultadoModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<BalanceteAnualDto> ObterBalanceteAnualPlanoContas(BalanceteBaseDto parametroPesquisaBalanceteDto);
        
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<BalancetesAnuaisPlanoContasDto> ObterBalancetesAnuaisPlanoContas(BalanceteBaseDto parametroPesquisaBalanceteDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<BalanceteAnualDto> ObterBalanceteAnualCentroCustos(BalanceteBaseDto parametroPesquisaBalanceteDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<SaldoContaAnualDto> ObterSaldosContasAnual(FluxoCaixaBaseDto parametroPesquisaSaldoContaDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<RecebimentosPagamentosAnualDto> ObterRecebimentosPagamentosAnual(FluxoCaixaBaseDto parametroPesquisaRecebimentosPagamentosDto);

        /// <summary>
        /// Takes the same GeradorArquivoInventarioDto as
        /// IGeradorArquivoInventarioModuleService.ObterArquivoAsync, so a change to that DTO
        /// touches both contracts.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<InventarioAnualDto> ObterInventarioMensal(GeradorArquivoInventarioDto geradorArquivoInventarioDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<LucroProdutoVendidoDemonstrativoResultadoDto>> ObterCustoLucroMercadoriaAnual(CustoLucroMercadoriaDto custoLucroMercadoriaDto);
    }
}
