/*
 * Contract for OrcamentoIndustriaDto that combines add, update and their referencia variants with
 * paged search, situation history, approval and lookup by string referencia.
 * AdicionarSituacaoAsync and AprovarAsync both return the resulting DTO, so the client can replace
 * its copy with the server's.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo
{
    [Protected]
    [ServiceContract]
    public interface IOrcamentoIndustriaModuleService : IAdicionar<OrcamentoIndustriaDto>,
                                                        IAtualizar<OrcamentoIndustriaDto>,
                                                        IReferenciaAdicionarService<OrcamentoIndustriaDto>,
                                                        IReferenciaAtualizarService<OrcamentoIndustriaDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<OrcamentoIndustriaDto> AdicionarSituacaoAsync(HistoricoOrcamentoIndustriaDto historico);
        /// <summary>
        /// Has no Async suffix but still returns a Task. It yields a PaginaEntityDto page for the
        /// PesquisaDto criteria.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisa);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<OrcamentoIndustriaDto> AprovarAsync(OrcamentoIndustriaDto dto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<OrcamentoIndustriaDto> ObterOrcamento(string orcamentoReferencia);
    }
}
