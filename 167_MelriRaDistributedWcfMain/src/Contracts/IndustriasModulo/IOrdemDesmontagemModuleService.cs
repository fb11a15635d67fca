/*
 * Contract for OrdemProducaoDesmontagemDto that inherits IAdicionar, IAtualizar and
 * IPesquisaAvancadaService. It adds paged search, situation history, completion and an editing
 * pair. ObterOrdemDesmontagemDtoAsync returns an OrdemDeDesmontagemDto for an order referencia.
 * SalvarDesmontagemAsync takes that same type back and returns the updated
 * OrdemProducaoDesmontagemDto.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo
{
    [Protected]
    [ServiceContract]
    public interface IOrdemDesmontagemModuleService : IAdicionar<OrdemProducaoDesmontagemDto>,
                                                      IAtualizar<OrdemProducaoDesmontagemDto>,
                                                      IPesquisaAvancadaService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisa);
        /// <summary>
        /// Takes the same HistoricoIndustriaDto that
        /// IOrdemProducaoModuleService.AdicionarSituacaoAsync accepts, and returns the order DTO.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<OrdemProducaoDesmontagemDto> AdicionarSituacaoAsync(HistoricoIndustriaDto historicoIndustriaDto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<OrdemProducaoDesmontagemDto> ConcluirAsync(OrdemProducaoDesmontagemDto ordemProducaoDto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<OrdemDeDesmontagemDto> ObterOrdemDesmontagemDtoAsync(string ordemProducaoReferencia);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<OrdemProducaoDesmontagemDto> SalvarDesmontagemAsync(OrdemDeDesmontagemDto dto);
        /// <summary>
        /// Returns a DesmontagemRelatorioDto rather than the editing DTO, looked up by the order's
        /// referencia.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<DesmontagemRelatorioDto> ObterDesmontagem(string ordemDesmontagemReferencia);
    }
}
