/*
 * Reads and saves the PIS/COFINS entry relation. The read is synchronous and parameterless, while
 * the save is asynchronous and returns a RelacaoPisCofinsEntradaDto.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Entradas.RelacoesPisCofinsEntrada;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo
{
    [ServiceContract]
    [Protected]
    public interface IRelacaoPisCofinsEntradaModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        RelacaoPisCofinsEntradaDto ObterRelacaoPisCofinsEntrada();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<RelacaoPisCofinsEntradaDto> SalvarAsync(RelacaoPisCofinsEntradaDto dto);
    }
}
