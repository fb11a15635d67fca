/*
 * Gathers the ValePresenteDto operations into one WCF contract. It inherits the generic CRUD,
 * hybrid, active and inactive search, add, update, and reference-based add and update interfaces,
 * and adds Efetivar, Cancelar and AdicionarContraVale.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Generic;
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    [ServiceContract]
    [Protected]
    public interface IValePresenteModuleService : ICrudService<ValePresenteDto>, IHybridService<ValePresenteDto>,
            IPesquisarAtivos, IAtualizar<ValePresenteDto>, IPesquisarInativos, IAdicionar<ValePresenteDto>, IReferenciaAdicionarService<ValePresenteDto>,
            IReferenciaAtualizarService<ValePresenteDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ValePresenteDto> Efetivar(string valePresenteId);

        /// <summary>
        /// The reason comes first and the id second. Both are strings, so swapping them at a call
        /// site still compiles.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ValePresenteDto> Cancelar(string motivo, string valePresenteId);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        ValePresenteDto AdicionarContraVale(ValePresenteDto vale);
    }
}
