/*
 * Declares one WCF operation that builds a TotalDto from a PesquisaDto. IRecebimentoModuleService
 * inherits it, so that endpoint also exposes the totals call.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo
{
    [Protected]
    [ServiceContract]
    public interface IPagamentoRecebimentoTotalService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TotalDto> ObterTotaisAsync(PesquisaDto pesquisaDto);
    }
}
