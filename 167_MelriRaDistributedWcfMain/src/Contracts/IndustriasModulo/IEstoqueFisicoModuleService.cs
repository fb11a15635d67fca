/*
 * Contract for EstoqueFisicoDto that inherits CRUD, hybrid, active and inactive search, add,
 * update and referencia-add interfaces. It adds an internal movement flow in three steps.
 * ObterMovimentacaoInternaDtoAsync returns a movement DTO without taking input.
 * ObterItensMovimentacaoInternaDtoAsync lists the items of an origin stock by its referencia.
 * SalvarMovimentacaoInternaAsync submits the filled DTO.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo
{
    [Protected]
    [ServiceContract]
    public interface IEstoqueFisicoModuleService : ICrudService<EstoqueFisicoDto>,
                                                   IHybridService<EstoqueFisicoDto>,
                                                   IPesquisarAtivos,
                                                   IAtualizar<EstoqueFisicoDto>,
                                                   IPesquisarInativos,
                                                   IAdicionar<EstoqueFisicoDto>,
                                                   IReferenciaAdicionarService<EstoqueFisicoDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<EstoqueFisicoMovimentacaoInternaDto> ObterMovimentacaoInternaDtoAsync();
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<EstoqueFisicoMovimentacaoInternaItemDto>> ObterItensMovimentacaoInternaDtoAsync(string estoqueFisicoOrigemReferencia);
        /// <summary>
        /// Returns only a Task, so a rejected movement reaches the client solely as the declared
        /// fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task SalvarMovimentacaoInternaAsync(EstoqueFisicoMovimentacaoInternaDto movimentacaoInternaDto);
    }
}
