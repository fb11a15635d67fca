/*
 * Declares a two-operation WCF contract for ConsultaServicoCreditoDto records. One operation reads
 * records by a string reference and the other saves a single record. It inherits nothing, and both
 * operations are task-based and list ApplicationServiceError as their fault.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    using global::MelriRa.Distributed.Wcf.Core.Attributes;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Application.Main.Dto.Exceptions;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;

    [ServiceContract]
    [ProtectedAttribute]
    public interface IConsultaServicoCreditoModuleService 
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ConsultaServicoCreditoDto>> Obter(string pessoaReferencia);
        
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task Salvar(ConsultaServicoCreditoDto dto);
    }
}
