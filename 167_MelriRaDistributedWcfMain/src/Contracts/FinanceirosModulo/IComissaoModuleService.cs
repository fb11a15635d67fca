/*
 * Declares the WCF service contract for commissions. It offers a paged, task-based query for one
 * colaborador filtered by SituacaoComissao and a date range, and the task-based bulk call
 * SetarParaQuitado over a list of ids. Two synchronous calls work on ComissaoAgrupadaDto groups,
 * one keyed by parcel references and one taking the groups themselves.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.Comissoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo
{
    [ServiceContract]
    [Protected]
    public interface IComissaoModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> ObterComissoesColaborador(string colaboradorReferencia, SituacaoComissao situacao, DateTime dataInicial, DateTime dataFinal, short pagina, short tamanho);

        /// <summary>
        /// Returns a Task with no result, so completion or an ApplicationServiceError fault is all
        /// the caller learns about the ids it sent.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task SetarParaQuitado(IEnumerable<string> ids);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ComissaoAgrupadaDto> ObterComissoesPorParcelas(IEnumerable<string> parcelasReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ComissaoAgrupadaDto> AdicionarComissoesRenegociadas(IEnumerable<ComissaoAgrupadaDto> parcelasReferencia);
    }
}
