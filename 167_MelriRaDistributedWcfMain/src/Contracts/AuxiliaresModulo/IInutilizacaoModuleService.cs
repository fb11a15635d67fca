/*
 * Declares a WCF service contract that extends a generic CRUD contract for InutilizacaoDto. It
 * adds operations to process a record by id and to fetch or generate a signed XML as a string. It
 * also feeds an XML string back to update the state of either an InutilizacaoDto or a movement.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Inutilizacoes;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [Protected]
    public interface IInutilizacaoModuleService
        : ICrudService<InutilizacaoDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<InutilizacaoDto> InutilizarAsync(string id);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<string> ObterXmlInutilizacaoAssinado(string inutilizacaoId);

        /// <summary>
        /// This and AtualizarSituacaoInutilizacaoMovimentacao both take XML text. They differ in
        /// whether the target is found by inutilizacao id or by movement reference, and in the DTO
        /// type they return.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<InutilizacaoDto> AtualizarSituacaoInutilizacao(string inutilizacaoId, string xmlInutilizacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<string> GerarXmlInutilizacaoAssinado(HistoricoDto historicoMovimentacaoDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoBaseDto> AtualizarSituacaoInutilizacaoMovimentacao(string movimentacaoReferencia, string xmlInutilizacao);
    }
}
