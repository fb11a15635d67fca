/*
 * WCF contract for querying PBM transactions. Both operations take the same date range and TipoPbm
 * and asynchronously return TransacaoPbmDto sequences, one named as a search and the other as a
 * report. TipoPbm comes from the crosscutting infrastructure namespace, not the DTO namespace.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.TransacoesPbm;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo
{
    [Protected]
    [ServiceContract]
    public interface ITransacaoPbmModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<TransacaoPbmDto>> Pesquisar(DateTime dataInicial, DateTime dataFinal, TipoPbm tipoPbm);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<TransacaoPbmDto>> ObterRelatorioTransacoesPbm(DateTime dataInicial, DateTime dataFinal, TipoPbm tipoPbm);
    }
}
