/*
 * Contract for PredefinicaoLancamentoFinanceiroDto built from eight inherited interfaces. Six of
 * them are closed over that DTO, while IPesquisarAtivos and IPesquisarInativos take no type
 * argument. It adds one lookup by a string referencia.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.ServiceModel;

namespace MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo
{
    [Protected]
    [ServiceContract]
    public interface IPredefinicaoLancamentoFinanceiroModuleService : ICrudService<PredefinicaoLancamentoFinanceiroDto>,
                                                                      IHybridService<PredefinicaoLancamentoFinanceiroDto>,
                                                                      IPesquisarAtivos,
                                                                      IAtualizar<PredefinicaoLancamentoFinanceiroDto>,
                                                                      IPesquisarInativos,
                                                                      IAdicionar<PredefinicaoLancamentoFinanceiroDto>,
                                                                      IReferenciaAtualizarService<PredefinicaoLancamentoFinanceiroDto>,
                                                                      IReferenciaAdicionarService<PredefinicaoLancamentoFinanceiroDto>
    {
        /// <summary>
        /// Returns a single DTO for one referencia string. A failure raised by the service reaches
        /// clients as the declared fault, so they can catch FaultException of
        /// ApplicationServiceError.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        PredefinicaoLancamentoFinanceiroDto ObterPredefinicaoLancamentoFinanceiro(string referencia);
    }
}
