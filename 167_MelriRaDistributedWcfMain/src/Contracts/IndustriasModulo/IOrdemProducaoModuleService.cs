/*
 * Contract for OrdemProducaoDto that inherits IAdicionar, IAtualizar and IPesquisaAvancadaService.
 * It adds paged search, situation history, completion, stage control, disassembly editing, a
 * traceability lookup and order generation. Both generation operations take an
 * orcamentoIndustriaReferencia, which links them to IOrcamentoIndustriaModuleService records. They
 * also take the same gerarOrdemProducaoMateriaPrimaProduzida flag.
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
    public interface IOrdemProducaoModuleService : IAdicionar<OrdemProducaoDto>,
                                                   IAtualizar<OrdemProducaoDto>,
                                                   IPesquisaAvancadaService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisa);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<OrdemProducaoDto> AdicionarSituacaoAsync(HistoricoIndustriaDto historicoIndustriaDto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<OrdemProducaoDto> ConcluirAsync(OrdemProducaoDto ordemProducaoDto);
        /// <summary>
        /// Returns a plain string, not the generated OrdemProducaoDto objects.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<string> GerarOrdensProducaoAsync(string orcamentoIndustriaReferencia, bool gerarOrdemProducaoMateriaPrimaProduzida);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<OrdemProducaoDto> ObterOrdemProducaoDtoAsync(string estoqueOrdemProducaoReferencia);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<OrdemProducaoDto> SalvarControleEtapaAsync(OrdemProducaoDto dto);
        /// <summary>
        /// Uses OrdemDesmontagemDto, a different type from the OrdemDeDesmontagemDto in
        /// IOrdemDesmontagemModuleService. SalvarDesmontagemAsync below takes this type back and
        /// returns an OrdemProducaoDto.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<OrdemDesmontagemDto> ObterOrdemDesmontagemDtoAsync(string ordemProducaoReferencia);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<OrdemProducaoDto> SalvarDesmontagemAsync(OrdemDesmontagemDto dto);
        /// <summary>
        /// Takes two strings, a stock referencia and a produtoServicoId, and returns a
        /// RastreabilidadeOrdemProducaoDto rather than the order itself.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<RastreabilidadeOrdemProducaoDto> ObterOrdemProducaoPorEstoqueReferenciaAsync(string estoqueReferencia, string produtoServicoId);
        /// <summary>
        /// Has the same parameters and string result as GerarOrdensProducaoAsync but is a separate
        /// operation. Both are Task-returning, so WCF publishes them without the Async suffix.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<string> GerarOrdensProducaoMovimentacaoAsync(string orcamentoIndustriaReferencia, bool gerarOrdemProducaoMateriaPrimaProduzida);
    }
}
