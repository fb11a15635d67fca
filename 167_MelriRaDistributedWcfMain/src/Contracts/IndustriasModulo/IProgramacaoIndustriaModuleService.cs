/*
 * Declares the SOAP contract for industry production schedules. It takes its add and update
 * operations from four generic base contracts, all typed on ProgramacaoIndustriaDto, and adds
 * search, print-data, timeline, discard and conclusion operations. Each operation declared here
 * lists ApplicationServiceError as its fault contract, so clients receive that type as a typed
 * fault.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Industrias.Programacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Main.Contracts.ModelosModuleService;

namespace MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo
{
    [ServiceContract]
    [Protected]
    public interface IProgramacaoIndustriaModuleService :
        IAdicionar<ProgramacaoIndustriaDto>,
        IAtualizar<ProgramacaoIndustriaDto>,
        IReferenciaAdicionarService<ProgramacaoIndustriaDto>,
        IReferenciaAtualizarService<ProgramacaoIndustriaDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisa);

        /// <summary>
        /// Takes the schedule id as a string. The timeline operation below takes no filter and
        /// returns a sequence of the same print DTO.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ImpressoProgramacaoDto> ObterImpressoProgramacaoDto(string programacaoIndustriaId);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ImpressoProgramacaoDto>> ObterProgramacaoTimelineAsync();

        /// <summary>
        /// InutilizarAsync and ConcluirAsync both take the schedule's reference and a free-text
        /// observation, and return the updated schedule.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ProgramacaoIndustriaDto> InutilizarAsync(string programacaoReferencia, string observacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ProgramacaoIndustriaDto> ConcluirAsync(string programacaoReferencia, string observacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ProgramacaoIndustriaDto> ObterPorOrdemProducaoId(string ordemProducaoId);
    }
}
