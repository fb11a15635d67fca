/*
 * WCF service contract for FarmaciaPopularDto records. It adds pre-authorization search,
 * authorization confirmation, receipt reversal and a received-authorization query to the inherited
 * add, update and active-search operations. Each operation declared here returns a Task and lists
 * ApplicationServiceError as its fault.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    [ServiceContract]
    [Protected]
    public interface IFarmaciaPopularModuleService : IAdicionar<FarmaciaPopularDto>, IAtualizar<FarmaciaPopularDto>, IPesquisarAtivos
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<FarmaciaPopularDto>> PesquisarPreAutorizados(string informacao);

        /// <summary>
        /// Identifies the record by its number and its idFarmaciaPopular, and answers with a list
        /// of strings rather than a DTO.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<string>> ConfirmarAutorizacao(long numero, string idFarmaciaPopular);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<FarmaciaPopularDto> EstornarRecebimento(string idFarmaciaPopular);

        /// <summary>
        /// Returns MinisterioSaudeDto entries, not FarmaciaPopularDto, for the period set by the
        /// two DateTime values.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MinisterioSaudeDto>> PesquisarAutorizacoesRecebidas(DateTime dataInicial, DateTime dataFinal);
    }
}
